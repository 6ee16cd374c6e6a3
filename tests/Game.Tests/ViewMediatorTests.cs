/*
 * Checks how views and their mediators are tied together, using small test types: a panel whose
 * mediator wires its button, a layout whose mediator logs the main panel's tween states next to
 * the view's own named callbacks, and the layout switch command's one step of history each way.
 * Each scene is built from the given root types under the name "Test" and played through the
 * example host.
 */
using System.Collections.Generic;
using System.IO;
using LorvoTix.Shadow;
using MiroLor.BattleTime;
using MiroLor.Blitz;
using UnityEngine;
using Xunit;
using Layout_Name = MiroLor.BattleTime.Layout_Name;

namespace Game.Tests
{
	public class TestPanel : View_Panel<TestPanel>
	{
		public UIButton buttonGo;
		public UILabel labelTitle;
	}

	public class TestPanelMediator : Mediator_Panel<TestPanel>
	{
		public int clicks;
		protected override void OnBind()
		{
			base.OnBind();
			// The handler is named by string, not by delegate, so the compiler will not catch a
			// rename of OnClickGo.
			SetDelegate(view.buttonGo, "OnClickGo");
		}
		/// <summary>
		/// Each click also shows the panel, which the test sees through onStartAnimationClip.
		/// </summary>
		void OnClickGo() { clicks++; view.Show(); }
	}

	public class TestLayout : View_Layout<TestLayout>
	{
		public UIButton buttonGo;
		public readonly List<string> calls = new List<string>();
		/// <summary>
		/// Called by name when the main panel shows and hides; the log shows each runs right after
		/// the matching tween state.
		/// </summary>
		public void AfterShow_PanelMain() { calls.Add("after show"); }
		public void BeforeHide_PanelMain() { calls.Add("before hide"); }
	}

	public class TestLayoutMediator : Mediator_Layout<TestLayout>
	{
		public int clicks;
		protected override void OnRegister()
		{
			base.OnRegister();
			SetDelegate(view.buttonGo, "OnClickGo");
			// Logs each tween state by its ToString, between the view's own entries.
			view.tweenedPanelMain.Listener += state => view.calls.Add(state.ToString());
		}
		void OnClickGo() { clicks++; }
	}

	public class ViewMediatorTests : EngineTest
	{
		/// <summary>
		/// Shared by all tests here and never cleared, so it only gives Host.Run a writer.
		/// </summary>
		static readonly StringWriter output = new StringWriter();

		static void Scene(params System.Type[] roots)
		{
			// Registering under the same name replaces any scene an earlier test left there.
			Example.Host.scenes["Test"] = new Example.Scene(roots);
			Example.Host.Play("Test");
		}

		[Fact]
		public void PanelMediatorBindsItsViewAndItsButton()
		{
			Scene(typeof(TestPanel));
			View<TestPanel>.Bind<TestPanelMediator>();
			var view = Object.FindObjectOfType<TestPanel>();
			var mediator = view.GetComponent<TestPanelMediator>();
			var shown = new List<int>();
			view.onStartAnimationClip += shown.Add;

			// bound panels start hidden: the button can't be clicked yet
			Assert.False(view.activeCurrent);
			// The panel is inactive, so this click does not reach the mediator.
			Example.Host.Run("click buttonGo", output);
			Assert.Equal(0, mediator.clicks);

			view.Show();
			Example.Host.Run("click buttonGo", output);
			Assert.Equal(1, mediator.clicks);
			// One start of an animation clip, reported as 1, for the single Show.
			Assert.Equal(new[] { 1 }, shown);
			Assert.True(view.labelTitle.gameObject.activeInHierarchy);
			view.Hide();
			Assert.False(view.labelTitle.gameObject.activeInHierarchy);
		}

		[Fact]
		public void LayoutMediatorRegistersAndPanelsCallTheViewByName()
		{
			Scene(typeof(TestLayout));
			View<TestLayout>.Mediate<TestLayoutMediator>();
			var view = Object.FindObjectOfType<TestLayout>();
			var mediator = view.GetComponent<TestLayoutMediator>();

			// The button lives on the main panel, which stays hidden until it is shown.
			Assert.False(view.buttonGo.gameObject.activeInHierarchy);
			view.ShowPanelMain();
			// Showing twice logs only one BeforeShow and AfterShow pair.
			view.ShowPanelMain();
			Example.Host.Run("click buttonGo", output);
			view.HidePanelMain();
			Assert.Equal(1, mediator.clicks);
			// The expected log fixes the order: each tween state first, then the view's own
			// callback.
			Assert.Equal(new[] { "BeforeShow", "AfterShow", "after show", "BeforeHide", "before hide", "AfterHide" }, view.calls);
			Assert.False(view.buttonGo.gameObject.activeInHierarchy);
		}

		[Fact]
		public void SwitchLayoutKeepsOneStepOfHistoryEachWay()
		{
			// The command is a shared instance, so main and current layouts are set by hand before
			// the calls.
			var command = Command<Command_SwitchLayout>.instance;
			var seen = new List<Layout_Name>();
			command.onSwitchLayout += seen.Add;
			command.mainLayout = Layout_Name.Campaign_Map;
			command.currLayout = Layout_Name.Undefine;
			// Six calls give four events: Show(Undefine) raises none, and the final prev and next
			// pin down that only one step is kept each way.
			command.Show(Layout_Name.Common_Options);
			command.Show(Layout_Name.Undefine);
			command.ShowMain();
			command.ShowPrev();
			command.ShowPrev();
			command.ShowNext();
			command.onSwitchLayout -= seen.Add;
			Assert.Equal(new[] { Layout_Name.Common_Options, Layout_Name.Campaign_Map, Layout_Name.Common_Options, Layout_Name.Campaign_Map }, seen);
			Assert.Equal(Layout_Name.Common_Options, command.prevLayout);
			Assert.Equal(Layout_Name.Undefine, command.nextLayout);
		}
	}
}

/*
 * Covers the framework pieces the game stands on: binding a mediator to its view and running its
 * hooks, prefs that survive a reload, field writes buffered by merge rule, model change events and
 * item parsing in a model host. TestMediator records prep and init per instance. It records free
 * in a static log, because the instance is gone by the time free is checked.
 */
using System.Collections.Generic;
using LorvoTix.Shadow;
using MiroLor;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class TestView : View<TestView> { }

	public class TestMediator : Mediator<TestView>
	{
		public readonly List<string> calls = new List<string>();
		protected override void OnPrep() { calls.Add("prep"); }
		protected override void OnInit() { calls.Add("init"); }
		protected override void OnFree() { Log.Add("free"); }
		public static readonly List<string> Log = new List<string>();
	}

	public class FrameworkTests : EngineTest
	{
		[Fact]
		public void BindAddsTheMediatorOnceAndRunsItsLifecycle()
		{
			View<TestView>.Bind<TestMediator>();
			// With no TestView in the scene, Bind adds no mediator.
			Assert.Null(Object.FindObjectOfType<TestMediator>());

			var go = new GameObject("view", typeof(TestView));
			View<TestView>.Bind<TestMediator>();
			View<TestView>.Bind<TestMediator>();
			var mediators = go.GetComponents<TestMediator>();
			// Binding twice adds one mediator, and it runs OnPrep at once. OnInit waits one frame,
			// and OnFree comes a frame after the object is destroyed.
			Assert.Single(mediators);
			Assert.Equal(new[] { "prep" }, mediators[0].calls);

			Frames(1);
			Assert.Equal(new[] { "prep", "init" }, mediators[0].calls);
			// Log is static and shared, so it is emptied before the destruction it checks.
			TestMediator.Log.Clear();
			Object.Destroy(go);
			Frames(1);
			Assert.Equal(new[] { "free" }, TestMediator.Log);
		}

		[Fact]
		public void MediatorWithoutItsViewRunsNothing()
		{
			// A mediator on an object without a TestView runs none of its hooks, even when
			// destroyed.
			var mediator = new GameObject("alone").AddComponent<TestMediator>();
			TestMediator.Log.Clear();
			Frames(1);
			Object.Destroy(mediator.gameObject);
			Frames(1);
			Assert.Empty(mediator.calls);
			Assert.Empty(TestMediator.Log);
		}

		[Fact]
		public void PrefsPersistThroughAReloadAndSignTheirValues()
		{
			ShadowPrefs.keys = new[] { "k1", "k2" };
			// The field starts at its default 5, and IncValue(10) makes 15. After Save and Reload,
			// a fresh field with the same key reads 15.
			var coins = new ServerIData(null, "Test.Coins", 5);
			coins.IncValue(10);
			ShadowPrefs.Save();
			PlayerPrefs.Reload();
			Assert.Equal(15, new ServerIData(null, "Test.Coins", 5).value);

			// a value edited outside the game reads as the default
			PlayerPrefs.SetString("Test.Coins", "999");
			Assert.Equal(5, new ServerIData(null, "Test.Coins", 5).value);
		}

		[Fact]
		public void FieldsBufferTheirChangesByMergeRule()
		{
			// The buffers are static, so earlier entries are dropped first.
			ShadowPrefs.Field.maxValueBuffer.Clear();
			ShadowPrefs.Field.setValueBuffer.Clear();
			var best = ShadowPrefs.FieldInt.Register("Test.Best", 0, ShadowPrefs.Field.ChangeType.Max);
			var fastest = ShadowPrefs.FieldInt.Register("Test.Fastest", 99, ShadowPrefs.Field.ChangeType.Min);
			var coins = new ServerIData(null, "Test.Cash", 0);
			var local = new ClientIData(null, "Test.Local", 0);
			var seen = new List<int>();
			best.onChange += seen.Add;

			best.MaxValue(7);
			// MaxValue(3) after 7 keeps 7 and raises no second onChange. The 7 sits in both the
			// buffer and maxValueList, while the ClientIData write stays out of setValueBuffer.
			best.MaxValue(3);
			local.SetValue(4);
			Assert.Equal(7, best.value);
			Assert.Equal(new[] { 7 }, seen);
			Assert.Equal(7, ShadowPrefs.Field.maxValueBuffer["Test.Best"]);
			Assert.Equal(7, ShadowPrefs.Field.maxValueList["Test.Best"]);
			Assert.False(ShadowPrefs.Field.setValueBuffer.ContainsKey("Test.Local"));
			// A Min field's write goes to minValueBuffer. An IncValue on a ServerIData goes to
			// setValueBuffer as the new total, 5.
			fastest.SetValue(40);
			coins.IncValue(5);
			Assert.Equal(40, ShadowPrefs.Field.minValueBuffer["Test.Fastest"]);
			Assert.Equal(5, ShadowPrefs.Field.setValueBuffer["Test.Cash"]);

			// the backend's answer is applied without being buffered again
			ShadowPrefs.Field.maxValueBuffer.Clear();
			// The value arrives boxed as a long and still reads as 12 on the int field.
			ShadowPrefs.Field.Sync(new Dictionary<string, object> { { "Test.Best", 12L } });
			Assert.Equal(12, best.value);
			Assert.Empty(ShadowPrefs.Field.maxValueBuffer);
		}

		[Fact]
		public void ModelFieldsRaiseTheirOwnersChange()
		{
			var model = new Model();
			int changes = 0;
			model.onChange += () => changes++;
			var volume = new ClientFData(model, "Test.Volume", 1f);
			volume.value = 0.5f;
			// Assigning the same 0.5 again raises no second change on the owner.
			volume.value = 0.5f;
			Assert.Equal(1, changes);
		}

		class TestItem : ModelItem<TestItem> { }
		class TestHost : ModelHost<TestHost, TestItem>
		{
			public void Load(string json) { Parse(new JSONObject(json)); }
		}

		[Fact]
		public void ModelHostParsesItsItemsByID()
		{
			var host = TestHost.instance;
			Assert.Same(host, TestHost.Instantiate());
			// The JSON repeats the Item key and both entries are kept. The one without an ID is
			// keyed by its Name, Alpha, and the other by its ID, b.
			host.Load("{\"Default\":\"a\",\"Item\":{\"Name\":\"Alpha\"},\"Item\":{\"Name\":\"Beta\",\"ID\":\"b\"}}");
			Assert.Equal(2, host.valueCollection.Count);
			Assert.Equal("Alpha", host.GetItem("Alpha").name);
			Assert.Equal("Beta", host.GetItem("b").name);
			Assert.Null(host.GetItem("Gamma"));

			bool removed = false;
			host.GetItem("b").onRemove += () => removed = true;
			// Remove raises the item's onRemove and drops it from valueCollection.
			host.Remove("b");
			Assert.True(removed);
			Assert.Single(host.valueCollection);
		}
	}
}

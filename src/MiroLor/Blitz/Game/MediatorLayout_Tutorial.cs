/*
 * Shows tutorial pages. ShowTutorial sets the animation and text and updates the tutorial's
 * completion value. The panel is visible only while the Tutorial layout is selected, and closing
 * it returns to gameplay.
 */
using Model_Tutorial = LorvoTix.Shadow.ModelItem_Tutorial;
using UnityEngine.UI;

namespace MiroLor.Blitz.Game
{
	public class MediatorLayout_Tutorial : Mediator_Layout<ViewLayout_Tutorial>
	{
		//
		// Mediator Lifecycle
		//

		protected override void OnRegister()
		{
			base.OnRegister();
			view.Init();

			Common.SwitchLayout.Listener += SwitchLayout;
			Common.ShowTutorial.Listener += ShowTutorial;

			SetDelegate(view.buttonClose, "OnClickButtonClose");
		}

		protected override void OnRemove()
		{
			base.OnRemove();
			Common.SwitchLayout.Listener -= SwitchLayout;
			Common.ShowTutorial.Listener -= ShowTutorial;

			DelDelegate(view.buttonClose);
		}

		private void OnClickButtonClose()
		{
			// The animator is stopped before leaving; ShowTutorial re-enables it for the next
			// page.
			view.animator.enabled = false;
			Common.SwitchLayout.Dispatch(Layout_Name.Gameplay);
		}

		private void ShowTutorial(Model_Tutorial tutorial)
		{
			tutorial.sidCompleted.MaxValue(1);
			view.animator.enabled = true;
			view.animator.Play(tutorial.animationName);
			view.text.text = tutorial.stringText;
		}

		private void SwitchLayout(Layout_Name layout)
		{
			switch (layout)
			{
				case Layout_Name.Tutorial:
					view.ShowPanelMain();
					break;
				default:
					view.HidePanelMain();
					break;
			}
		}
	}
}

using UnityEngine;
using GameSparks.Core;

namespace MiroLor.Blitz.Menu {
	/// <summary>
	/// The player's id on the backend and whether this device is signed in there.
	/// </summary>
	public class MediatorLayout_Account : Mediator_Layout<ViewLayout_Account> {

		protected override void OnRegister(){
			base.OnRegister();

			Common.SwitchLayout.Listener += SwitchLayout;
		}

		protected override void OnRemove(){
			base.OnRemove();

			Common.SwitchLayout.Listener -= SwitchLayout;
		}

		void SwitchLayout(Layout_Name layout) {
			switch(layout) {
				case Layout_Name.Account:
					view.ShowPanelMain();
					break;
				default:
					view.HidePanelMain();
					break;
			}
		}

		void Update() {
			// The backend signs the device in by itself (Common), so the screen follows its state.
			view.playerID = GS.Authenticated ? GS.GSPlatform.UserId : string.Empty;
			view.status = Localization.Get(GS.Authenticated ? "Account_Status_SignedIn" : "Account_Status_SignedOut");
		}

	}
}

/*
 * Drives the profile panel: it shows the player ID after sign-in, enables reset or restore
 * according to connection state, and asks for confirmation before wiping progress. OnBind
 * subscribes to the buttons, the view's animation start, layout switches, Cloud.onAuthenticated
 * and the lock widget, and OnFree removes each of these. Reset fills Common.Dialogs, dispatches
 * the dialog and hides this panel. Only Accept in the callback resets stored preferences and
 * reloads the Campaign scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GameSparks.Core;
using static MiroLor.MiroLor;

namespace MiroLor.BattleTime {
    public class MediatorPanel_Profile : Mediator_Panel<ViewPanel_Profile> {
        public MediatorPanel_Profile() : base() {}

        protected override void OnBind() {
            base.OnBind();

            this.SetDelegate(view.buttonReset, "OnClickButtonReset");
            this.SetDelegate(view.buttonRestore, "OnClickButtonRestore");

            view.onStartAnimationClip += this.OnStartShow;
            
            Common.SwitchLayout.onSwitchLayout += this.OnSwitchLayout;

            Cloud.onAuthenticated += OnAuthenticateServer;

            if (view.widgetLock) {
                UIEventListener.Get(view.widgetLock).onClick += this.OnClickLock;
            }
        }

        protected override void OnFree() {
            base.OnFree();

            this.DelDelegate(view.buttonReset);
            this.DelDelegate(view.buttonRestore);

            view.onStartAnimationClip -= this.OnStartShow;

            Common.SwitchLayout.onSwitchLayout -= this.OnSwitchLayout;

            Cloud.onAuthenticated -= OnAuthenticateServer;

            if (view.widgetLock) {
                UIEventListener.Get(view.widgetLock).onClick -= this.OnClickLock;
            }
        }

        void OnAuthenticateServer(string name) {
            // The name passed by Cloud.onAuthenticated becomes the displayed ID, shown under a
            // fixed label text.
            this.view.playerID = name;
            this.view.playerDisplayName = "Player ID";
        }

        void OnClickLock(GameObject go) {
            Common.SwitchLayout.ShowMain();
        }

        void OnClickButtonRestore() {
            // Update keeps this button enabled only while GS.Available is true and
            // GS.Authenticated is false.
            Cloud.Authenticate();
        }

        void OnClickButtonReset() {
            // The fields on Common.Dialogs are filled first and Dispatch comes last, so they are
            // in place when the dialog is asked to show.
            Common.Dialogs.header = Local.Get("DialogBox_Header_GameProgressReset");
            Common.Dialogs.message = Local.Get("DialogBox_Message_GameProgressReset");
            Common.Dialogs.mainColor = ShadowPalette.White;
            Common.Dialogs.iconName = "Button_Restart";
            Common.Dialogs.onButton = OnCallbackDialogGameReset;
            Common.Dialogs.nextLayout = Layout_Name.Campaign_Map;
            Common.ShowDialog.Dispatch(true, true, false);
            view.Hide();
        }

        void OnCallbackDialogGameReset(ModelHost_Dialogs.Buttons button) {
            switch (button)
            {
                // Accept resets stored preferences through Cloud.DefPlayerPrefs and then reloads
                // the Campaign scene. Reject and any other button leave progress untouched.
                case ModelHost_Dialogs.Buttons.Accept:
                    Cloud.DefPlayerPrefs();
                    SceneManager.LoadScene("Campaign");
                    break;
                case ModelHost_Dialogs.Buttons.Reject:
                    break;
                default:
                    break;
            }
        }

		void OnClickButtonSignIn() {
			// Logs the entered email only when view.toggleSignIn tests true; nothing else happens
			// here.
			if (view.toggleSignIn) {
				ShadowDebug.Log("!AUTH! " + view.email);
			}
		}

		void OnClickButtonSignUp() {
			if (view.toggleSignUp) {
			}
		}

        void OnStartShow(int state) {
            switch(state) {
                // State 1 fills the ID from GS.GSPlatform.UserId only when all three sign-in
                // checks pass. Other states do nothing.
                case 1:
                    if (GS.Available && GS.Authenticated && MiroLor.Social.isAuthenticated) {
                        this.view.playerID = GS.GSPlatform.UserId;
                        this.view.playerDisplayName = "Player ID";    
                    }
                    break;
                default:
                    break;
            }
        }

        void OnSwitchLayout(Layout_Name layout) {
            switch (layout) {
                case Layout_Name.Common_Profile:
                    view.Show();
                    break;
                default:
                    view.Hide();
                    break;
            }
        }

        void Update() {
            // Each button is written only when its enabled state differs. Reset needs GS.Available
            // and GS.Authenticated, and restore needs GS.Available without GS.Authenticated, so at
            // most one is enabled, and neither while GS.Available is false.
            if (view.buttonReset.isEnabled != (GS.Available && GS.Authenticated)) {
                view.buttonReset.isEnabled = GS.Available && GS.Authenticated;
            }

            if (view.buttonRestore.isEnabled != (GS.Available && !GS.Authenticated)) {
                view.buttonRestore.isEnabled = GS.Available && !GS.Authenticated;
            }
        }
    }
}

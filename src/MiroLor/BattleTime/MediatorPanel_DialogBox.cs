/*
 * Drives the shared dialog panel. On bind it wires the view's three buttons and toggle to handler
 * methods by name, and it subscribes to the ShowDialog and ShowConnect signals; on free it undoes
 * both. ShowDialog copies header, message, colour and icon from Common.Dialogs into the view and
 * shows it, and ShowConnect reuses it in connect mode. Each button hides the panel, switches to
 * Common.Dialogs.nextLayout when one is set, then calls the pending onButton callback once and
 * clears it. The _connect flag, set by the two show methods, decides whether Accept reports
 * Connect or Accept.
 */
namespace MiroLor.BattleTime
{
    using UnityEngine;

    public class MediatorPanel_DialogBox : Mediator_Panel<ViewPanel_DialogBox>
    {
        #region SYSTEM

        public MediatorPanel_DialogBox() : base()
        {
        }

        protected override void OnBind()
        {
            base.OnBind();

            // The strings must match handler method names on this class exactly, because the base
            // builds each EventDelegate from this object and the name.
            SetDelegate(view.buttonAccept, "OnClickButtonAccept");
            SetDelegate(view.buttonReject, "OnClickButtonReject");
            SetDelegate(view.buttonVerify, "OnClickButtonVerify");
            SetDelegate(view.toggleDontShow, "OnChangeToggleDontShow");

            Common.ShowDialog.Listener += ShowDialog;
            Signal_ShowConnect.instance.Listener += ShowConnect;
        }

        protected override void OnFree()
        {
            base.OnFree();

            DelDelegate(view.buttonAccept);
            DelDelegate(view.buttonReject);
            DelDelegate(view.buttonVerify);
            DelDelegate(view.toggleDontShow);

            Common.ShowDialog.Listener -= ShowDialog;
            Signal_ShowConnect.instance.Listener -= ShowConnect;
        }

        #endregion

        #region COMMAND

        void OnClickButtonAccept()
        {
            view.Hide();

            // The layout switch is requested before the callback runs, so the callback sees the
            // new layout already asked for.
            if (Common.Dialogs.nextLayout != Layout_Name.Undefine)
            {
                Common.SwitchLayout.Show(Common.Dialogs.nextLayout);
            }

            if (Common.Dialogs.onButton != null)
            {
                Common.Dialogs.onButton(_connect ? ModelHost_Dialogs.Buttons.Connect : ModelHost_Dialogs.Buttons.Accept);
                // Clearing after the call makes the callback one-shot, so a later dialog reports
                // nothing unless a new callback is assigned.
                Common.Dialogs.onButton = null;
            }
        }

        void OnClickButtonReject()
        {
            view.Hide();

            if (Common.Dialogs.nextLayout != Layout_Name.Undefine)
            {
                Common.SwitchLayout.Show(Common.Dialogs.nextLayout);
            }

            if (Common.Dialogs.onButton != null)
            {
                Common.Dialogs.onButton(ModelHost_Dialogs.Buttons.Reject);
                Common.Dialogs.onButton = null;
            }
        }

        void OnClickButtonVerify()
        {
            view.Hide();

            if (Common.Dialogs.nextLayout != Layout_Name.Undefine)
            {
                Common.SwitchLayout.Show(Common.Dialogs.nextLayout);
            }

            if (Common.Dialogs.onButton != null)
            {
                Common.Dialogs.onButton(ModelHost_Dialogs.Buttons.Verify);
                Common.Dialogs.onButton = null;
            }
        }

        void ShowDialog(bool accept, bool reject, bool verify)
        {
            view.accept = accept;
            view.reject = reject;
            view.verify = verify;
            view.header = Common.Dialogs.header;
            view.message = Common.Dialogs.message;
            view.mainColor = Common.Dialogs.mainColor;
            view.iconName = Common.Dialogs.iconName;
            view.Show();
            // Runs after Show and resets both the toggle and connect mode, so a plain dialog never
            // inherits a previous connect prompt's state.
            view.dontShow = _connect = false;
        }

        /// <summary>
        /// The same dialog as a connect prompt: Accept answers Connect, and its toggle answers
        /// DontShow while the dialog stays open.
        /// </summary>
        void ShowConnect(string serviceIconName, string buttonSpriteName)
        {
            ShowDialog(true, true, false);
            view.iconName = serviceIconName;
            // Must follow ShowDialog, which has just reset both values to false.
            view.dontShow = _connect = true;
        }

        void OnChangeToggleDontShow()
        {
            // onButton is not cleared here, so the same callback still receives the button that
            // later closes the dialog.
            if (Common.Dialogs.onButton != null)
            {
                Common.Dialogs.onButton(ModelHost_Dialogs.Buttons.DontShow);
            }
        }

        /// <summary>
        /// True only from ShowConnect until the next ShowDialog call.
        /// </summary>
        bool _connect;

        #endregion
    }
}

/*
 * Connects the dialog view to shared dialog state. On register it binds the three buttons to
 * handlers and subscribes ShowDialog to the show-dialog signal; on remove it undoes both.
 * ShowDialog copies the text, colour and icon from Common.Dialogs into the view and sets which
 * buttons appear, so callers must fill Common.Dialogs before dispatching. Each button hides the
 * panel and passes its button value to the pending Common.Dialogs.onButton callback.
 */
using UnityEngine;
//---------------------------------------------------

namespace MiroLor.Blitz
{
//-----------------------------------------------
public class MediatorLayout_Dialog : Mediator_Layout<ViewLayout_Dialog>
{
// inner fields--------------------------------
// inner properties----------------------------
// override functions--------------------------
//--------------------------------------
protected override void OnRegister()
{
  // invoke base method
  base.OnRegister();

  // set delegates
  SetDelegate(view.buttonAccept, "OnClickButtonAccept");
  // Handlers are named by string, and these strings match the private method names below; keep
  // them in step when renaming.
  SetDelegate(view.buttonReject, "OnClickButtonReject");
  SetDelegate(view.buttonVerify, "OnClickButtonVerify");

  // attach listeners
  Common.ShowDialog.Listener += ShowDialog;
}
//--------------------------------------
protected override void OnRemove()
{
  // invoke base method
  base.OnRemove();

  // remove delegates
  DelDelegate(view.buttonAccept);
  DelDelegate(view.buttonReject);
  DelDelegate(view.buttonVerify);
  
  // remove listeners
  Common.ShowDialog.Listener -= ShowDialog;
}
//--------------------------------------

// main functions------------------------------
//--------------------------------------
private void OnClickButtonAccept()
{
  // main action
  view.HidePanelMain();

  // do it
  if (Common.Dialogs.onButton != null) {
    Common.Dialogs.onButton.Invoke(ModelHost_Dialogs.Buttons.Accept);
    // The callback is cleared after it runs, so one dialog is answered once. If the callback
    // stores a new onButton for a follow-up dialog, that new callback is cleared here as well.
    Common.Dialogs.onButton = null;
  }
}
//--------------------------------------
private void OnClickButtonReject()
{
  // main action
  view.HidePanelMain();

  // do it
  if (Common.Dialogs.onButton != null) {
    Common.Dialogs.onButton.Invoke(ModelHost_Dialogs.Buttons.Reject);
    Common.Dialogs.onButton = null;
  }
}
//--------------------------------------
private void OnClickButtonVerify()
{
  // main action
  view.HidePanelMain();

  // do it
  if (Common.Dialogs.onButton != null) {
    Common.Dialogs.onButton.Invoke(ModelHost_Dialogs.Buttons.Verify);
    Common.Dialogs.onButton = null;
  }
}
//--------------------------------------
private void ShowDialog(bool accept, bool reject, bool verify)
{
  // switch on
  view.accept = accept;
  view.reject = reject;
  view.verify = verify;

  // apply values
  view.header = Common.Dialogs.header;
  view.message = Common.Dialogs.message;
  view.mainColor = Common.Dialogs.mainColor;
  view.iconName = Common.Dialogs.iconName;

  // do it
  view.ShowPanelMain();
}
//--------------------------------------
}
//--------------------------------------
}

using UnityEngine;
//---------------------------------------------------

namespace MiroLor.Blitz
{
//-----------------------------------------------
/// <summary>
/// Base of the layout views: a main and a help panel, each shown or hidden as a whole. When a
/// panel has shown or hidden, its signal fires and the view's After{Show|Hide}_Panel{Main|Help}
/// method, if it has one, is called by name (Before... when it starts).
/// </summary>
public class View_Layout<TVIEW> : View<TVIEW> where TVIEW : View_Layout<TVIEW>
{
// outer fields and properties-----------------
public UIPanel rootPanel;
public GameObject panelMain;
public GameObject panelHelp;
public Signal<Layout_TweenState> tweenedPanelMain = new Signal<Layout_TweenState>();
public Signal<Layout_TweenState> tweenedPanelHelp = new Signal<Layout_TweenState>();
//--------------------------------------
public virtual void Init()
{
  if (!rootPanel) rootPanel = GetComponent<UIPanel>();
  // both panels start hidden
  if (panelMain) panelMain.SetActive(false);
  if (panelHelp) panelHelp.SetActive(false);
}
//--------------------------------------
public virtual void Free()
{
}
//--------------------------------------
public virtual void ShowPanelMain() { Switch(panelMain, true, "PanelMain", tweenedPanelMain); }
public virtual void HidePanelMain() { Switch(panelMain, false, "PanelMain", tweenedPanelMain); }
public virtual void ShowPanelHelp() { Switch(panelHelp, true, "PanelHelp", tweenedPanelHelp); }
public virtual void HidePanelHelp() { Switch(panelHelp, false, "PanelHelp", tweenedPanelHelp); }
//--------------------------------------
private void Switch(GameObject panel, bool show, string name, Signal<Layout_TweenState> tweened)
{
  // a panel already in the asked state stays as it is
  if (!panel || panel.activeSelf == show) return;
  tweened.Dispatch(show ? Layout_TweenState.BeforeShow : Layout_TweenState.BeforeHide);
  SendMessage((show ? "BeforeShow_" : "BeforeHide_") + name);
  panel.SetActive(show);
  tweened.Dispatch(show ? Layout_TweenState.AfterShow : Layout_TweenState.AfterHide);
  SendMessage((show ? "AfterShow_" : "AfterHide_") + name);
}
//--------------------------------------
}
//--------------------------------------
/// <summary>
/// Base of the layout mediators: OnRegister when it is mediated (the view is initialised first),
/// OnRemove when it goes.
/// </summary>
public class Mediator_Layout<TVIEW> : Mediator<TVIEW> where TVIEW : View_Layout<TVIEW>
{
//--------------------------------------
protected override void OnPrep()
{
  base.OnPrep();
  view.Init();
  OnRegister();
}
//--------------------------------------
protected override void OnFree()
{
  base.OnFree();
  OnRemove();
  view.Free();
}
//--------------------------------------
protected virtual void OnRegister()
{
}
//--------------------------------------
protected virtual void OnRemove()
{
}
//--------------------------------------
protected void SetDelegate(UIButton button, string name)
{
  if (button) {
    button.onClick.Clear();
    button.onClick.Add(new EventDelegate(this, name));
  }
}
//--------------------------------------
protected void DelDelegate(UIButton button)
{
  if (button)
  button.onClick.Clear();
}
//--------------------------------------
}
//--------------------------------------
}

namespace MiroLor.Blitz.Main
{
    /// <summary>
    /// Main context: runs Main.Binding, then pairs the splash view with its mediator.
    /// </summary>
    public class ContextView_Main : ContextView_Common
    {
        protected override void OnLaunch()
        {
            base.OnLaunch();

            // The splash shows at launch and gives way a second later; once it is hidden it
            // loads the next scene.
            Common.SwitchLayout.Dispatch(Layout_Name.Splash);
            Invoke("HideSplash", 1f);
        }
        private void HideSplash()
        {
            Common.SwitchLayout.Dispatch(Layout_Name.Authentication);
        }
        protected override void OnBinding()
        {
            base.OnBinding();

            Main.Binding();

            View<ViewLayout_Splash>.Mediate<MediatorLayout_Splash>();
        }
    }
}

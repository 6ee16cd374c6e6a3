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

            // The splash shows at launch; a second later the next layout (Authentication: Common
            // signs in with the backend) hides it, and the hidden splash loads the next scene.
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

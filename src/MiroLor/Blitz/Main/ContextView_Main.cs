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
        }
        protected override void OnBinding()
        {
            base.OnBinding();

            Main.Binding();

            View<ViewLayout_Splash>.Mediate<MediatorLayout_Splash>();
        }
    }
}

/*
 * Links the splash view to layout switches. On register it subscribes to Common.SwitchLayout and
 * writes the version into the view, and on remove it unsubscribes. A Splash switch shows the main
 * panel, and any other layout hides it.
 */
namespace MiroLor.Blitz.Main
{
    using Game;

    public class MediatorLayout_Splash : Mediator_Layout<ViewLayout_Splash>
    {
        protected override void OnRegister()
        {
            base.OnRegister();

            // Добавляем подписки на рассылку

            Common.SwitchLayout.Listener += SwitchLayout;

            // Иннициализация панели окружения

            view.version = string.Format("Version {0}", Common.version);
        }
        protected override void OnRemove()
        {
            base.OnRemove();

            // Удаляем подписки на рассылку

            Common.SwitchLayout.Listener -= SwitchLayout;
        }
		private void SwitchLayout(Layout_Name layout)
		{
			switch (layout)
			{
                case Layout_Name.Splash:

					view.ShowPanelMain();
                    break;

				default:

					view.HidePanelMain();
                    break;
			}
		}
    }
}

/*
 * Holds three UILabel references, header, message and counter, for a View_Panel, with no behaviour
 * of its own.
 */
using LorvoTix.Shadow;

namespace LorvoTix.BattleTime.Gameplay
{
    public class ViewPanel_FinalCountdown : View_Panel<ViewPanel_FinalCountdown>
    {
        #region Public Variables

        public UILabel  header;
        public UILabel  message;
        public UILabel  counter;

        #endregion
    }
}

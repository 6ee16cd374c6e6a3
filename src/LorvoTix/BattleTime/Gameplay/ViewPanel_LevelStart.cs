using LorvoTix.Shadow;

namespace LorvoTix.BattleTime.Gameplay
{
    /// <summary>
    /// The briefing: header, one toggle per difficulty, the chosen difficulty's status and rewards,
    /// Back and Play.
    /// </summary>
    public class ViewPanel_LevelStart : View_Panel<ViewPanel_LevelStart>
    {
        public UILabel labelHeader;
        public UILabel labelStatus;
        public UIToggle toggleSimple;
        public UIToggle toggleNormal;
        public UIToggle toggleExpert;
        public UIToggle toggleBrutal;
        public UIToggle toggleUnreal;
        public UIButton buttonBack;
        public UIButton buttonPlay;
    }
}

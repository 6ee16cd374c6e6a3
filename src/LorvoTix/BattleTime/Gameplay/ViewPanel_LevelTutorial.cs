using LorvoTix.Shadow;

namespace LorvoTix.BattleTime.Gameplay
{
    /// <summary>
    /// A tutorial hint: its text, the pointing hand and cursor its animation moves, and Close.
    /// </summary>
    public class ViewPanel_LevelTutorial : View_Panel<ViewPanel_LevelTutorial>
    {
        public UILabel text;
        public UISprite cursor;
        public UISprite hand;
        public UIButton buttonClose;
    }
}

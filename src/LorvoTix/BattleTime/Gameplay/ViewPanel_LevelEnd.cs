/*
 * Holds references for a level-end View_Panel: two Item_StandingsPlayers entries, a score item,
 * header and status labels, and replay and next buttons, with no logic.
 */
using LorvoTix.Shadow;

namespace LorvoTix.BattleTime.Gameplay
{
    public class ViewPanel_LevelEnd : View_Panel<ViewPanel_LevelEnd>
    {
        #region Public Variables

        public Item_StandingsPlayers    itemKilledUnits;
        public Item_StandingsPlayers    itemCapturedBuildings;
        public Item_LevelEnd_Score      itemLevelEndScore;

        public UILabel       labelHeader;
        public UILabel       labelStatus;
        public UIButton      buttonReplay;
        public UIButton      buttonNext;
        #endregion
    }
}

/*
 * Declares a layout class that only holds public references to UI grids, buttons, four colored
 * line sprites, two labels, and a blocker with its tweener, and has no methods of its own.
 */
using UnityEngine;
using MiroLor;
using MiroLor.BattleTime;


namespace MiroLor.Blitz.Game {
    /// <summary>
    /// Passes its own type as the generic argument of View_Layout.
    /// </summary>
    public class ViewLayout_Controls : View_Layout<ViewLayout_Controls>
    {
        public UIGrid gridBoosts;

        public UIGrid gridOptions;

        public UIGrid gridNotes;

        public GameObject itemNotePrefab;

        public UIButton buttonBoosts;

        public UIButton buttonExit;

        public UIButton buttonHelp;

        public UIButton buttonOptions;

        public UIButton buttonReplay;

        public UISprite lineRed;

        public UISprite lineBlue;

        public UISprite lineGreen;

        public UISprite lineYellow;

        public UILabel labelTimer;

        public UILabel labelStars;

        public Toolbar_Blocker toolbarBlocker;

        public UITweener tweenBlocker;
    }
}

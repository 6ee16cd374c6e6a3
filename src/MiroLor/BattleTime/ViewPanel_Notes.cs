/*
 * Holds the notes panel's row prefab, list parent, scroll view and scroll bar for its mediator.
 */
using UnityEngine;

namespace MiroLor.BattleTime {
    public class ViewPanel_Notes : View_Panel<ViewPanel_Notes> {
        public GameObject itemPrefab;
        public GameObject itemList;
        public UIScrollView scrollView;
        public UIScrollBar scrollBar;

        public ViewPanel_Notes() : base() {}
    }
}

/*
 * Fills a notes list with one Item_Note row per entry in Common.Notes.valueCollection, and shows
 * the panel only while the notes layout is active. It also keeps a scroll bar in step with a
 * wrapping scroll view. OnBind builds the rows and subscribes to layout and centering events, and
 * OnFree frees the rows and removes those same handlers. Update uses the row count saved by
 * InitGrid to map the scroll position onto the bar.
 */
using UnityEngine;

namespace MiroLor.BattleTime {
    public class MediatorPanel_Notes : Mediator_Panel<ViewPanel_Notes> {
        UICenterOnChild _centerOnChild;
        UIWrapContent _wrapContent;
        int _itemListCount;

        public MediatorPanel_Notes() : base() {
        }

        protected override void OnBind() {
            base.OnBind();

            _centerOnChild = view.itemList.GetComponent<UICenterOnChild>();
            _wrapContent = view.itemList.GetComponent<UIWrapContent>();

            this.InitGrid();

            Common.SwitchLayout.onSwitchLayout += OnSwitchLayout;

            if (_centerOnChild) {
                _centerOnChild.onCenter += OnCenterGrid;
            }
        }

        protected override void OnFree() {
            base.OnFree();

            this.FreeGrid();

            Common.SwitchLayout.onSwitchLayout -= OnSwitchLayout;

            if (_centerOnChild) {
                _centerOnChild.onCenter -= OnCenterGrid;
            }
        }

        void InitGrid() {
            var collection = Common.Notes.valueCollection;

            if (view.itemList && view.itemPrefab) {
                // Existing children are destroyed first so that binding again does not stack a
                // second set of rows.
                ShadowTools.DestroyAllChildren(view.itemList);

                foreach (var item in collection) {
                    var itemCtrl = NGUITools.AddChild(view.itemList, view.itemPrefab).GetComponent<Item_Note>();
                    itemCtrl.Init(item);
                }

                // Stays 0 when the list or the prefab is unassigned, which makes Update skip its
                // division.
                _itemListCount = collection.Count;
            }
        }

        void FreeGrid() {
            if (view.itemList) {
                // Passing true includes inactive children, so hidden rows are freed too.
                var itemArray = view.itemList.GetComponentsInChildren<Item_Note>(true);

                foreach (var item in itemArray) {
                    item.Free();
                }
            }
        }

        void OnCenterGrid(GameObject centeredObject) {
        }

        void OnSwitchLayout(Layout_Name layout) {
            switch (layout) {
                case Layout_Name.Common_Notes:
                    view.Show();
                    break;
                default:
                    view.Hide();
                    break;
            }
        }

        void Update() {
            if (view.scrollView && view.scrollBar && _wrapContent && _itemListCount > 0) {
                float gridHeight = _wrapContent.itemSize * _itemListCount;
                // Horizontal offset divided by total content length. For example, itemSize 100 and
                // 5 items give 500, and an x of -1200 yields 2.4, which is wrapped below to 0.4.
                float scrollValue = -view.scrollView.transform.localPosition.x / gridHeight;

                // C# % keeps the sign of the left operand, so a negative ratio such as -0.4
                // becomes 1 + -0.4 = 0.6, which keeps the bar between 0 and 1.
                if (scrollValue >= 0)
                    scrollValue %= 1f;
                else
                    scrollValue = 1f + scrollValue % 1f;

                view.scrollBar.value = scrollValue;
            }
        }
    }
}

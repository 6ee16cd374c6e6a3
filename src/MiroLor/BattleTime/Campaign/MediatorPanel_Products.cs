/*
 * Shows the unpurchased store products as a horizontal list and hands buy clicks to MiroLor.Store.
 * OnBind builds the list and subscribes to layout switches, the view's animation-start event and
 * internet status, and OnFree reverses each of these. A purchase goes ahead only when the internet
 * flag, the GS service and the store are all ready. Losing the connection while this panel is
 * current replaces it with a warning dialog. Update maps the scroll offset to a wrapping scrollbar
 * value the same way the heroes panel does.
 */
using LorvoTix.BattleTime.Campaign;
using UnityEngine;

namespace MiroLor.BattleTime.Campaign
{
    public class MediatorPanel_Products : Mediator_Panel<ViewPanel_Products>
    {
        UICenterOnChild _centerOnChild;
        UIWrapContent _wrapContent;
        int _itemListCount;
        protected override void OnBind()
        {
            base.OnBind();

            _centerOnChild = view.itemList.GetComponent<UICenterOnChild>();
            _wrapContent = view.itemList.GetComponent<UIWrapContent>();
            InitGrid();

            Common.SwitchLayout.onSwitchLayout += OnSwitchLayout;

            if (_centerOnChild) { _centerOnChild.onCenter += OnCenterGrid; }

            view.onStartAnimationClip += OnStartShow;

            MiroLor.internetStatus += OnChangeInternetStatus;
        }
        protected override void OnFree()
        {
            base.OnFree();
            FreeGrid();

            Common.SwitchLayout.onSwitchLayout -= OnSwitchLayout;

            if (_centerOnChild) { _centerOnChild.onCenter -= OnCenterGrid; }

            view.onStartAnimationClip -= OnStartShow;

            MiroLor.internetStatus -= OnChangeInternetStatus;
        }

        private void InitGrid()
        {
            var records = MiroLor.Products.valueCollection;
            if (view.itemList && view.itemPrefab)
            {
                ShadowTools.DestroyAllChildren(view.itemList);

                // Items are placed by hand, one item width apart. With a width of 300, the first
                // three unpurchased products sit at x 0, 300 and 600, and purchased records take
                // no slot.
                float counter = 0f;
                foreach (var record in records)
                {
                    if (record.purchased) { continue; }
                    else
                    {
                        var itemGO = NGUITools.AddChild(view.itemList, view.itemPrefab);
                        var item = itemGO.GetComponent<Item_Product>();
                        item.transform.localPosition = new Vector3(counter, 0, 0);
                        item.Init(record);
                        item.onClickButtonBuy += OnClickButtonBuy;

                        counter += _wrapContent.itemSize;
                    }
                }

                // Counts every record, purchased ones included, and Update uses this count for the
                // scroll cycle length.
                _itemListCount = records.Count;
            }
        }
        private void FreeGrid()
        {
            if (view.itemList)
            {
                var items = view.itemList.GetComponentsInChildren<Item_Product>(true);
                foreach (var item in items)
                {
                    item.Free();
                    item.onClickButtonBuy -= OnClickButtonBuy;
                }
            }
        }

        void OnCenterGrid(GameObject centeredObject)
        {
        }

        void OnClickButtonBuy(ModelItem_Product info)
        {
            // All three conditions must hold; otherwise the click is ignored without any message.
            bool enableTransaction =
                    MiroLor.internetPossiblyAvailable &&
                    GameSparks.Core.GS.Available &&
                    MiroLor.Store.isInitialized;
            if (enableTransaction)
            {
                MiroLor.Store.Buy(info);
            }
        }
        void OnStartShow(int state)
        {
            switch (state)
            {
                // Only state 1 starts cloud authentication; other states do nothing.
                case 1: { MiroLor.Cloud.Authenticate(); break; }
            }
        }

        void OnChangeInternetStatus(bool online)
        {
            // The warning appears only when the connection drops while this panel is current.
            // Coming online, or going offline on another layout, does nothing.
            if (!online && view.activeCurrent)
            {
                Common.Dialogs.header = MiroLor.Local.Get("DialogBox_Header_InternetStatusFail");
                Common.Dialogs.message = MiroLor.Local.Get("DialogBox_Message_InternetStatusFail");
                Common.Dialogs.mainColor = ShadowPalette.White;
                Common.Dialogs.iconName = "Button_ShopWarning";
                Common.Dialogs.onButton = OnCallbackDialogInternetStatusFail;
                Common.Dialogs.nextLayout = Layout_Name.Campaign_Map;
                // The callback takes no action for any button, and the dialog's next layout is the
                // map.
                Common.ShowDialog.Dispatch(false, false, true);
                view.Hide();
            }
        }
        void OnCallbackDialogInternetStatusFail(ModelHost_Dialogs.Buttons button)
        {
            switch (button)
            {
                case ModelHost_Dialogs.Buttons.Verify:
                    break;
            }
        }

        void OnSwitchLayout(Layout_Name layout)
        {
            switch (layout)
            {
                // The panel is visible only on the products layout.
                case Layout_Name.Campaign_Products: { view.Show(); break; }
                default: { view.Hide(); break; }
            }
        }

        void Update()
        {
            if (view.scrollView && view.scrollBar && _wrapContent)
            {
                float currentRange = _wrapContent.itemSize * _itemListCount;
                float range = -view.scrollView.transform.localPosition.x / currentRange;

                if (range >= 0) { range = range % 1f; }
                else { range = 1f + (range % 1f); }

                view.scrollBar.value = range;
            }
        }
    }
}

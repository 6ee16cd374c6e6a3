/*
 * Builds a scrolling list of hero items from Common.Heroes and turns their skill-up and boost-up
 * clicks into purchase dialogs. OnBind fills the grid and subscribes to layout switches, and
 * OnFree detaches the handlers that OnBind and InitGrid attached. A click stores the hero's name
 * and then opens one of two dialogs. If the hero can be afforded, a confirm dialog's callback
 * spends coins and raises the level; if coins fall short, a dialog leads to the products layout.
 * Each frame, Update turns the list's horizontal scroll offset into a wrapping scrollbar value.
 */
using Enum_Skills = MiroLor.Blitz.Enum_Skills;
using Enum_Boosts = MiroLor.Blitz.Enum_Boosts;
using LorvoTix.BattleTime.Campaign;
using UnityEngine;

namespace MiroLor.BattleTime.Campaign
{
    public class MediatorPanel_Heroes : Mediator_Panel<ViewPanel_Heroes>
    {
        UICenterOnChild _centerOnChild;
        UIWrapContent _wrapContent;
        /// <summary>
        /// Number of hero records placed by InitGrid. Update multiplies it by the item width to get
        /// the length of one full scroll cycle. It stays zero if the view lacks a list or a prefab.
        /// </summary>
        int _itemListCount;
        protected override void OnBind()
        {
            base.OnBind();

            // Both components are read from the list object before InitGrid runs. Update skips its
            // work when the wrap component is missing, and the center event is hooked only when
            // the center component exists.
            _centerOnChild = view.itemList.GetComponent<UICenterOnChild>();
            _wrapContent = view.itemList.GetComponent<UIWrapContent>();
            InitGrid();

            Common.SwitchLayout.onSwitchLayout += OnSwitchLayout;

            if (_centerOnChild) { _centerOnChild.onCenter += OnCenterGrid; }
        }
        protected override void OnFree()
        {
            base.OnFree();
            FreeGrid();

            Common.SwitchLayout.onSwitchLayout -= OnSwitchLayout;

            if (_centerOnChild) { _centerOnChild.onCenter -= OnCenterGrid; }
        }

        /// <summary>
        /// Clears the list, then adds one Item_Hero per record in collection order and subscribes
        /// to both of its upgrade buttons. Nothing is built when the list or prefab reference is
        /// unset.
        /// </summary>
        private void InitGrid()
        {
            var records = Common.Heroes.valueCollection;
            if (view.itemList && view.itemPrefab)
            {
                // Destroying old children first keeps a repeated bind from stacking duplicate
                // items.
                ShadowTools.DestroyAllChildren(view.itemList);

                foreach (var record in records)
                {
                    var itemGO = NGUITools.AddChild(view.itemList, view.itemPrefab);
                    var item = itemGO.GetComponent<Item_Hero>();
                    item.Init(record);

                    item.onClickButtonSkillUp += OnClickButtonSkillUp;
                    item.onClickButtonBoostUp += OnClickButtonBoostUp;
                }
                _itemListCount = records.Count;
            }
        }
        private void FreeGrid()
        {
            if (view.itemList)
            {
                // Passing true includes inactive items, so handlers are removed from hidden items
                // as well as visible ones.
                var items = view.itemList.GetComponentsInChildren<Item_Hero>(true);
                foreach (var item in items)
                {
                    item.onClickButtonSkillUp -= OnClickButtonSkillUp;
                    item.onClickButtonBoostUp -= OnClickButtonBoostUp;
                    item.Free();
                }
            }
        }

        void OnCenterGrid(GameObject centeredObject)
        {
        }
        void OnClickButtonSkillUp(ModelItem_Hero model)
        {
            // Recorded before any dialog opens, because the confirm callback works on
            // Common.Heroes.currentHero and not on the model passed here.
            Common.Heroes.ssdCurrentHeroName.value = model.name;

            var price = model.skillNextPriceCoins;
            // The balance decides only which dialog to show. No coins move until the confirm
            // dialog is accepted.
            if (Common.Wallet.sidCashCoins.value >= price)
            {
                var header = model.skillHeader;
                var note = MiroLor.Local.Get("NoteText_Skill" + model.skill.ToString());
                // The localized template receives the current parameters, the next parameters and
                // the price as arguments 0, 1 and 2.
                var content = string.Format(
                    MiroLor.Local.Get("DialogBox_Message_SkillUp"), 
                    model.skillCurrParams, model.skillNextParams, price);
                Common.Dialogs.header = header;
                // The skill-specific note comes first, then a line break, then the formatted
                // upgrade text.
                Common.Dialogs.message = note + "\n" + content;
                Common.Dialogs.mainColor = model.color;
                Common.Dialogs.iconName = model.skillSpriteName;
                Common.Dialogs.onButton = OnButtonDialogSkillUp;
                // Names the heroes layout as the dialog's next layout. When that layout is
                // switched to, OnSwitchLayout shows this panel again.
                Common.Dialogs.nextLayout = Layout_Name.Campaign_Heroes;
                Common.ShowDialog.Dispatch(true, true, false);
                view.Hide();
            }
            else
            {
                // Shortfall path: the same dialog fields get the no-money texts and a shop icon,
                // and accepting goes through OnButtonNoMoney to the products layout.
                Common.Dialogs.header = MiroLor.Local.Get("DialogBox_Header_NoMoney");
                Common.Dialogs.message = MiroLor.Local.Get("DialogBox_Message_NoMoney");
                Common.Dialogs.mainColor = model.color;
                Common.Dialogs.iconName = "Button_Shop";
                Common.Dialogs.onButton = OnButtonNoMoney;
                Common.Dialogs.nextLayout = Layout_Name.Campaign_Heroes;
                Common.ShowDialog.Dispatch(true, true, false);
                view.Hide();
            }
        }
        /// <summary>
        /// Accept starts a rewarded video ad; Reject does nothing.
        /// </summary>
        void OnCallbackDialogAdShow(ModelHost_Dialogs.Buttons button)
        {
            switch (button)
            {
                case ModelHost_Dialogs.Buttons.Accept:
                    MiroLor.Ads.Show(IServiceAds.AdType.RewardBasedVideoAd);
                    break;
                case ModelHost_Dialogs.Buttons.Reject:
                    break;
            }
        }

        /// <summary>
        /// Mirrors OnClickButtonSkillUp using the boost price, texts and icon, and routes
        /// acceptance to OnButtonDialogBoostUp.
        /// </summary>
        void OnClickButtonBoostUp(ModelItem_Hero model)
        {
            Common.Heroes.ssdCurrentHeroName.value = model.name;

            var price = model.boostNextPriceCoins;
            if (Common.Wallet.sidCashCoins.value >= price)
            {
                var header = model.boostHeader;
                var note = MiroLor.Local.Get("NoteText_Boost" + model.boost.ToString());
                var content = string.Format(
                    MiroLor.Local.Get("DialogBox_Message_BoostUp"), 
                    model.boostCurrParams, model.boostNextParams, price);
                Common.Dialogs.header = header;
                Common.Dialogs.message = note + "\n" + content;
                Common.Dialogs.mainColor = model.color;
                Common.Dialogs.iconName = model.boostSpriteName;
                Common.Dialogs.onButton = OnButtonDialogBoostUp;
                Common.Dialogs.nextLayout = Layout_Name.Campaign_Heroes;
                Common.ShowDialog.Dispatch(true, true, false);
                view.Hide();
            }
            else
            {
                Common.Dialogs.header = MiroLor.Local.Get("DialogBox_Header_NoMoney");
                Common.Dialogs.message = MiroLor.Local.Get("DialogBox_Message_NoMoney");
                Common.Dialogs.mainColor = model.color;
                Common.Dialogs.iconName = "Button_Shop";
                Common.Dialogs.onButton = OnButtonNoMoney;
                Common.Dialogs.nextLayout = Layout_Name.Campaign_Heroes;
                Common.ShowDialog.Dispatch(true, true, false);
                view.Hide();
            }
        }

        void OnButtonDialogSkillUp(ModelHost_Dialogs.Buttons button)
        {
            switch (button)
            {
                case ModelHost_Dialogs.Buttons.Accept:
                    var model = Common.Heroes.currentHero;
                    // The balance is checked again on accept because it can change while the
                    // dialog is open. If it is now short, the press does nothing.
                    if (Common.Wallet.sidCashCoins.value >= model.skillNextPriceCoins)
                    {
                        // Coins are taken before the level rises, using the price just checked.
                        // For example, a balance of 500 and a price of 120 leave 380 and raise the
                        // skill by one.
                        Common.Wallet.sidCashCoins.DecValue(model.skillNextPriceCoins);
                        model.sidCurrentSkill.IncValue(1);
                        // The total counter rises on every purchase, and the switch adds one to
                        // the counter for the hero's skill kind. A skill outside the six listed
                        // cases counts only toward the total.
                        MiroLor.Awards.IncCounter(ModelItem_Award.Counters.PlayerGotSkillUps_All, 1);
                        switch (model.skill)
                        {
                            case Enum_Skills.ArmyArmor:
                                MiroLor.Awards.IncCounter(ModelItem_Award.Counters.PlayerGotSkillUps_AA, 1);
                                break;
                            case Enum_Skills.ArmyPower:
                                MiroLor.Awards.IncCounter(ModelItem_Award.Counters.PlayerGotSkillUps_AP, 1);
                                break;
                            case Enum_Skills.ArmySpeed:
                                MiroLor.Awards.IncCounter(ModelItem_Award.Counters.PlayerGotSkillUps_AS, 1);
                                break;
                            case Enum_Skills.BuildingArmor:
                                MiroLor.Awards.IncCounter(ModelItem_Award.Counters.PlayerGotSkillUps_BA, 1);
                                break;
                            case Enum_Skills.BuildingPower:
                                MiroLor.Awards.IncCounter(ModelItem_Award.Counters.PlayerGotSkillUps_BP, 1);
                                break;
                            case Enum_Skills.BuildingSpeed:
                                MiroLor.Awards.IncCounter(ModelItem_Award.Counters.PlayerGotSkillUps_BS, 1);
                                break;
                        }
                    }
                    break;
                case ModelHost_Dialogs.Buttons.Reject:
                case ModelHost_Dialogs.Buttons.Verify:
                    break;
            }
        }
        void OnButtonDialogBoostUp(ModelHost_Dialogs.Buttons button)
        {
            switch (button)
            {
                case ModelHost_Dialogs.Buttons.Accept:
                    var model = Common.Heroes.currentHero;
                    // Same flow as the skill callback: recheck the balance, charge the boost
                    // price, raise the boost level by one, then bump the total and per-kind boost
                    // counters.
                    if (Common.Wallet.sidCashCoins.value >= model.boostNextPriceCoins)
                    {
                        Common.Wallet.sidCashCoins.DecValue(model.boostNextPriceCoins);
                        model.sidCurrentBoost.IncValue(1);
                        MiroLor.Awards.IncCounter(ModelItem_Award.Counters.PlayerGotBoostUps_All, 1);
                        switch (model.boost)
                        {
                            case Enum_Boosts.ArmyArmor:
                                MiroLor.Awards.IncCounter(ModelItem_Award.Counters.PlayerGotBoostUps_AA, 1);
                                break;
                            case Enum_Boosts.ArmyPower:
                                MiroLor.Awards.IncCounter(ModelItem_Award.Counters.PlayerGotBoostUps_AP, 1);
                                break;
                            case Enum_Boosts.ArmySpeed:
                                MiroLor.Awards.IncCounter(ModelItem_Award.Counters.PlayerGotBoostUps_AS, 1);
                                break;
                            case Enum_Boosts.BuildingArmor:
                                MiroLor.Awards.IncCounter(ModelItem_Award.Counters.PlayerGotBoostUps_BA, 1);
                                break;
                            case Enum_Boosts.BuildingPower:
                                MiroLor.Awards.IncCounter(ModelItem_Award.Counters.PlayerGotBoostUps_BP, 1);
                                break;
                            case Enum_Boosts.BuildingSpeed:
                                MiroLor.Awards.IncCounter(ModelItem_Award.Counters.PlayerGotBoostUps_BS, 1);
                                break;
                        }
                    }
                    break;
                // Reject and Verify close the dialog without a purchase.
                case ModelHost_Dialogs.Buttons.Reject:
                case ModelHost_Dialogs.Buttons.Verify:
                    break;
            }
        }
        void OnButtonNoMoney(ModelHost_Dialogs.Buttons button)
        {
            switch (button)
            {
                case ModelHost_Dialogs.Buttons.Accept:
                    // Accept opens the products layout; Reject does nothing.
                    Common.SwitchLayout.Show(Layout_Name.Campaign_Products);
                    break;
                case ModelHost_Dialogs.Buttons.Reject:
                    break;
            }
        }
        void OnSwitchLayout(Layout_Name layout)
        {
            switch (layout)
            {
                // The panel is visible only on the heroes layout; every other layout hides it.
                case Layout_Name.Campaign_Heroes: { view.Show(); break; }
                default: { view.Hide(); break; }
            }
        }

        void Update()
        {
            if (view.scrollView && view.scrollBar && _wrapContent)
            {
                // One full cycle is the item width times the item count. The negated x offset is
                // divided by it, and the fractional part of that ratio becomes the scrollbar value
                // between 0 and 1.
                float currentRange = _wrapContent.itemSize * _itemListCount;
                float range = -view.scrollView.transform.localPosition.x / currentRange;

                // C# float remainder keeps the sign of the dividend, so negative ratios are
                // shifted up by one. Example: a width of 200 and 5 items give 1000. An x of -2500
                // gives 2.5, so the value is 0.5. An x of 300 gives -0.3, and its remainder of
                // -0.3 becomes 0.7.
                if (range >= 0) { range = range % 1f; }
                else { range = 1f + (range % 1f); }

                view.scrollBar.value = range;
            }
        }
    }
}

/*
 * Sets up the menu context: binding pairs each menu layout view with its mediator, and launch
 * reads the player's one-time event flags to choose which dialog, if any, to show and which layout
 * to open first. Launch either grants a gift of coins and stars, announces a special pack sale or
 * a help offer and jumps to Products, or ends on Missions. A keyboard handler gives test shortcuts
 * for switching layouts and changing wallet, skill and boost values, and the button methods each
 * dispatch one layout switch.
 */
using UnityEngine;

namespace MiroLor.Blitz.Menu
{
    public class ContextView_Menu : ContextView_Common
    {
        public ContextView_Menu()
        {
        }

        protected override void OnLaunch()
        {
            base.OnLaunch();

            // Guarded by the 0 check, so MaxValue(1) is called only while the flag still reads 0.
            if (Common.Player.sidEventFirstLaunch.value == 0)
            {
                Common.Player.sidEventFirstLaunch.MaxValue(1);
            }

            // The gift branch is tested first, so on a launch where it runs the sale and help
            // checks are skipped. It has no return, so after the dialog and the coin and star
            // grants control falls through to the Missions switch.
            if (Common.Player.sidEventInstallV110.value == 0)
            {
                Common.Player.sidEventInstallV110.MaxValue(1);

                Common.Dialogs.header = Localization.Get("DialogBox_Header_SpecialGift");
                Common.Dialogs.message = Localization.Get("DialogBox_Message_SpecialGift");
                Common.Dialogs.mainColor = ShadowPalette.White;
                Common.Dialogs.iconName = "FBBZUI_Button_Premium";
                Common.Dialogs.onButton = null;
                Common.ShowDialog.Dispatch(false, false, true);

                Common.AddCash.Execute(CashProcesses.Cash_Coins, 10000);
                Common.AddCash.Execute(CashProcesses.Cash_Stars, 25);
            }
            else if (Common.Player.sidEventSpecialPackSale.value == 1)
            {
                // Setting the sale flag to -1 stops the == 1 test from matching on later launches.
                // Resetting the help counter keeps the help branch from firing straight after a
                // sale.
                Common.Player.sidEventSpecialPackSale.value = -1;
                Common.Player.sidEventSpecialPackHelp.value = 0;

                Common.Dialogs.header = Localization.Get("DialogBox_Header_SpecialPack_Sale");
                Common.Dialogs.message = Localization.Get("DialogBox_Message_SpecialPack_Sale");
                Common.Dialogs.mainColor = ShadowPalette.White;
                Common.Dialogs.iconName = "FBBZUI_Button_Premium";
                Common.Dialogs.onButton = null;
                Common.ShowDialog.Dispatch(false, false, true);

                // The return skips the Missions switch at the end, so Products stays the opening
                // layout.
                Common.SwitchLayout.Dispatch(Layout_Name.Products);
                return;
            }
            else if (Common.Player.sidEventSpecialPackHelp.value >= 3)
            {
                // The help offer fires once the counter reaches 3 or more; for example, at 3 it is
                // reset to 0 and must climb back to 3 before the offer shows again.
                Common.Player.sidEventSpecialPackHelp.value = 0;

                Common.Dialogs.header = Localization.Get("DialogBox_Header_SpecialPack_Help");
                Common.Dialogs.message = Localization.Get("DialogBox_Message_SpecialPack_Help");
                Common.Dialogs.mainColor = ShadowPalette.White;
                Common.Dialogs.iconName = "FBBZUI_Button_Premium";
                Common.Dialogs.onButton = null;
                Common.ShowDialog.Dispatch(false, false, true);

                Common.SwitchLayout.Dispatch(Layout_Name.Products);
                return;
            }

            // Reached when no branch returned, including right after the gift dialog.
            Common.SwitchLayout.Dispatch(Layout_Name.Missions);
        }

        protected override void OnBinding()
        {
            base.OnBinding();

            // Called before the nine view–mediator pairings below.
            Menu.Binding();

            View<ViewLayout_Background>.Mediate<MediatorLayout_Background>();
            View<ViewLayout_Controls>.Mediate<MediatorLayout_Controls>();
            View<ViewLayout_Options>.Mediate<MediatorLayout_Options>();
            View<ViewLayout_Stats>.Mediate<MediatorLayout_Stats>();
            View<ViewLayout_Account>.Mediate<MediatorLayout_Account>();
            View<ViewLayout_Awards>.Mediate<MediatorLayout_Awards>();
            View<ViewLayout_Missions>.Mediate<MediatorLayout_Missions>();
            View<ViewLayout_Notes>.Mediate<MediatorLayout_Notes>();
            View<ViewLayout_Products>.Mediate<MediatorLayout_Products>();
        }

        protected override void UpdateInputTest()
        {
            // The base call keeps the shared test keys working alongside the menu's own.
            base.UpdateInputTest();

            if (Input.GetKeyDown(KeyCode.Alpha1))
                ShowLayer_Artefacts();

            if (Input.GetKeyDown(KeyCode.Alpha2))
                ShowLayer_Awards();

            if (Input.GetKeyDown(KeyCode.Alpha3))
                ShowLayer_Missions();

            if (Input.GetKeyDown(KeyCode.Alpha4))
                ShowLayer_Options();

            if (Input.GetKeyDown(KeyCode.Q))
            {
                // Raising coins also bumps the coin award counter by the same 10000, while the W
                // key lowers coins without touching that counter.
                Common.Wallet.sidCashCoins.IncValue(10000);
                Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerGotCoins, 10000);
            }

            if (Input.GetKeyDown(KeyCode.W))
                Common.Wallet.sidCashCoins.DecValue(10000);

            if (Input.GetKeyDown(KeyCode.A))
            {
                // Stars follow the same pattern as coins, in steps of 10.
                Common.Wallet.sidCashStars.IncValue(10);
                Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerGotStars, 10);
            }

            if (Input.GetKeyDown(KeyCode.S))
                Common.Wallet.sidCashStars.DecValue(10);

            // Skill and boost change on whichever hero is current, in steps of 1.
            if (Input.GetKeyDown(KeyCode.E))
                Common.Heroes.currentHero.sidCurrentSkill.IncValue(1);

            if (Input.GetKeyDown(KeyCode.R))
                Common.Heroes.currentHero.sidCurrentSkill.DecValue(1);

            if (Input.GetKeyDown(KeyCode.D))
                Common.Heroes.currentHero.sidCurrentBoost.IncValue(1);

            if (Input.GetKeyDown(KeyCode.F))
                Common.Heroes.currentHero.sidCurrentBoost.DecValue(1);
        }

        #region Button Methods

        public void ShowLayer_Artefacts()
        {
            // The heroes' artefacts: their skills and boosts, on the Stats screen.
            Common.SwitchLayout.Dispatch(Layout_Name.Stats);
        }

        public void ShowLayer_Awards()
        {
            // Also reached from the Alpha2 test key in UpdateInputTest.
            Common.SwitchLayout.Dispatch(Layout_Name.Awards);
        }

        public void ShowLayer_Missions()
        {
            Common.SwitchLayout.Dispatch(Layout_Name.Missions);
        }

        public void ShowLayer_Options()
        {
            Common.SwitchLayout.Dispatch(Layout_Name.Options);
        }

        #endregion Button Methods
    }

    /// <summary>
    /// Holds the Binding hook that OnBinding calls before mediating the layouts.
    /// </summary>
    public static class Menu
    {
        public static void Binding()
        {
        }
    }
}

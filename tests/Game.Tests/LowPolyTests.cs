/*
 * Drives the LowPoly edition's Main and Menu scenes through Example.Host. It covers the splash and
 * where it leads, dialog buttons, the launch branch chosen by the player's event flags, crediting
 * cash, choosing a mission, and saving prefs and reporting internet status on app events. Flags
 * writes the five event fields in its parameter order before a scene plays.
 */
using System.Collections.Generic;
using System.IO;
using MiroLor.Blitz;
using MiroLor.Blitz.Menu;
using UnityEngine;
using Xunit;
using Host = Example.Host;

namespace Game.Tests
{
	public class LowPolyTests : EngineTest, System.IDisposable
	{
		static readonly StringWriter output = new StringWriter();

		// Common.Binding hooks the backend; the hooks go with the test.
		void System.IDisposable.Dispose()
		{
			GameSparks.Core.GS.GameSparksAvailable = null;
			GameSparks.Core.GS.GameSparksAuthenticated = null;
			base.Dispose();
		}

		/// <summary>
		/// Returns null when no object of T is loaded.
		/// </summary>
		static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }

		static void Flags(int specialV110, int firstLaunch, int installV110, int sale, int help)
		{
			var player = MiroLor.BattleTime.Model_Player.instance;
			player.sidEventSpecialV110.value = specialV110;
			player.sidEventFirstLaunch.value = firstLaunch;
			player.sidEventInstallV110.value = installV110;
			player.sidEventSpecialPackSale.value = sale;
			player.sidEventSpecialPackHelp.value = help;
		}

		[Theory]
		[InlineData(0, 0, "Menu-LowPoly")]
		[InlineData(1, 1, "Menu-LowPoly")]
		[InlineData(1, 0, "Game-LowPoly")]
		public void SplashShowsTheVersionThenGoesOnByTheFlags(int specialV110, int firstLaunch, string next)
		{
			Flags(specialV110, firstLaunch, 1, 0, 0);
			Host.Play("Main");
			Assert.Equal("Version " + Common.version, Find<MiroLor.Blitz.Main.ViewLayout_Splash>().labelVersion.text);
			Assert.True(Find<MiroLor.Blitz.Main.ViewLayout_Splash>().panelMain.activeSelf);
			// After 30 frames the splash is still up, and by 70 the scene has changed. It goes to
			// Game-LowPoly only when specialV110 is 1 and firstLaunch is 0.
			Frames(30);
			Assert.Equal("Main", Engine.activeScene);
			Frames(40);
			Assert.Equal(next, Engine.activeScene);
		}

		[Fact]
		public void DialogButtonsEachCallBackOnceAndClearTheCallback()
		{
			Host.Play("Main");
			var dialog = Find<ViewLayout_Dialog>();
			foreach (var button in new[] { ModelHost_Dialogs.Buttons.Accept, ModelHost_Dialogs.Buttons.Reject, ModelHost_Dialogs.Buttons.Verify })
			{
				var calls = new List<ModelHost_Dialogs.Buttons>();
				Common.Dialogs.header = "Header " + button;
				Common.Dialogs.onButton = calls.Add;
				// Only the flag for the button under test is true. Its object is named button plus
				// the enum name, for example buttonAccept.
				Common.ShowDialog.Dispatch(button == ModelHost_Dialogs.Buttons.Accept, button == ModelHost_Dialogs.Buttons.Reject, button == ModelHost_Dialogs.Buttons.Verify);
				Assert.Equal("Header " + button, dialog.labelHeader.text);
				Host.Run("click button" + button, output);
				// The second click adds no call, because the callback is set to null after the
				// first.
				Host.Run("click button" + button, output);
				Assert.Equal(new[] { button }, calls);
				Assert.Null(Common.Dialogs.onButton);
				Assert.False(dialog.panelMain.activeSelf);
			}
		}

		/// <summary>
		/// Each row gives installV110, sale, help, the expected layout and the dialog header key.
		/// In the second row, sale 1 and help 2 open Products with the sale dialog and end with
		/// sale -1 and help 0.
		/// </summary>
		[Theory]
		[InlineData(0, 0, 0, Layout_Name.Missions, "DialogBox_Header_SpecialGift")]
		[InlineData(1, 1, 2, Layout_Name.Products, "DialogBox_Header_SpecialPack_Sale")]
		[InlineData(1, -1, 3, Layout_Name.Products, "DialogBox_Header_SpecialPack_Help")]
		[InlineData(1, -1, 2, Layout_Name.Missions, null)]
		public void LaunchFlowTakesItsBranchByTheFlags(int installV110, int sale, int help, Layout_Name layout, string dialogKey)
		{
			Flags(0, 0, installV110, sale, help);
			int coins = Model_Wallet.instance.sidCashCoins.value, stars = Model_Wallet.instance.sidCashStars.value;
			Host.Play("Menu-LowPoly");
			var player = Common.Player;
			// Playing the menu leaves firstLaunch and installV110 at 1 in every row.
			Assert.Equal(1, player.sidEventFirstLaunch.value);
			Assert.Equal(1, player.sidEventInstallV110.value);
			Assert.Equal(dialogKey != null, Find<ViewLayout_Dialog>().panelMain.activeSelf);
			if (dialogKey != null) Assert.Equal(Localization.Get(dialogKey), Find<ViewLayout_Dialog>().labelHeader.text);
			Assert.Equal(layout == Layout_Name.Missions, Find<ViewLayout_Missions>().panelMain.activeSelf);
			Assert.Equal(layout == Layout_Name.Products, Find<ViewLayout_Products>().panelMain.activeSelf);
			// installV110 0 credits 10000 coins and 25 stars and sets sale to 0. Otherwise sale 1
			// turns into -1 and other sale values stay. Help drops to 0 only when Products opens.
			bool gift = installV110 == 0;
			Assert.Equal(coins + (gift ? 10000 : 0), Common.Wallet.sidCashCoins.value);
			Assert.Equal(stars + (gift ? 25 : 0), Common.Wallet.sidCashStars.value);
			Assert.Equal(gift ? 0 : sale == 1 ? -1 : sale, player.sidEventSpecialPackSale.value);
			Assert.Equal(layout == Layout_Name.Products ? 0 : help, player.sidEventSpecialPackHelp.value);
		}

		[Fact]
		public void AddCashCreditsTheCurrencyItNames()
		{
			Host.Play("Main");
			int coins = Common.Wallet.sidCashCoins.value, stars = Common.Wallet.sidCashStars.value;
			Common.AddCash.Execute(CashProcesses.Cash_Coins, 7);
			Common.AddCash.Execute(CashProcesses.Cash_Stars, 3);
			// Id 3 with 100 credits neither coins nor stars.
			Common.AddCash.Execute(3, 100);
			Assert.Equal(coins + 7, Common.Wallet.sidCashCoins.value);
			Assert.Equal(stars + 3, Common.Wallet.sidCashStars.value);
		}

		[Fact]
		public void ChoosingAMissionMakesItCurrentAndPlaysIt()
		{
			Flags(0, 1, 1, -1, 0);
			Host.Play("Menu-LowPoly");
			var mission = Common.Missions.GetMission(2);
			// MaxValue(1) opens mission 2. Clicking its button makes it current, and Game-LowPoly
			// is loaded a frame later.
			mission.sidAvailability.MaxValue(1);
			Common.Missions.sidCurrentMissionNum.SetValue(1);
			Host.Run("click " + mission.ID + "/button", output);
			Assert.Equal(2, Common.Missions.sidCurrentMissionNum.value);
			Assert.Same(mission, Common.Missions.currentMission);
			Frames(1);
			Assert.Equal("Game-LowPoly", Engine.activeScene);
		}

		[Fact]
		public void ContextSavesPrefsOnFocusLostPauseAndQuitAndTellsTheInternetStatus()
		{
			var seen = new List<bool>();
			Common.internetStatus.AddListener(seen.Add);
			Common.internetPossiblyAvailable = false;
			Host.Play("Menu-LowPoly");
			foreach (var send in new System.Action[] { () => Engine.Focus(false), () => Engine.Pause(true), Engine.Quit })
			{
				// For focus loss, pause and quit in turn, the prefs file is deleted and the event
				// writes it again.
				File.Delete(PlayerPrefs.path);
				send();
				Assert.True(File.Exists(PlayerPrefs.path));
			}
			// The listener sees true first and false after reachability drops. Reachability is put
			// back to LAN and the listener removed before the check.
			Frames(70);
			Application.internetReachability = NetworkReachability.NotReachable;
			Frames(70);
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Common.internetStatus.RemoveListener(seen.Add);
			Assert.Equal(new[] { true, false }, seen);
		}
	}
}

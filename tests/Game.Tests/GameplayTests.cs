/*
 * Drives the Gameplay scene through Example.Host commands and Engine scene loads. Play starts the
 * scene, deletes all prefs and calls Load. Load sets the current mission number and reloads
 * Gameplay for one frame, so every Load builds the level from that number. layout and level read
 * the current layout and the level singleton.
 */
using System.IO;
using System.Linq;
using LorvoTix.BattleTime.Gameplay;
using LorvoTix.Shadow;
using MiroLor;
using MiroLor.BattleTime;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class GameplayTests : EngineTest
	{
		/// <summary>
		/// Host command output is written here and never read.
		/// </summary>
		static readonly StringWriter output = new StringWriter();
		static Layout_Name layout => Command<Command_SwitchLayout>.instance.currLayout;
		static Model_LevelHost level => Model_LevelHost.instance;

		// The Gameplay scene on mission num, from fresh prefs.
		static void Play(int num)
		{
			Example.Host.Play("Gameplay");
			// Prefs are deleted after the first scene is up and before the reload, so the level
			// Load builds starts from empty prefs.
			ShadowPrefs.DeleteAll();
			Load(num);
		}

		static void Load(int num)
		{
			ModelHost_Missions.instance.currMissionNum = num;
			Engine.LoadScene("Gameplay");
			Frames(1);
		}

		/// <summary>
		/// Returns the first active component of T, or null when there is none.
		/// </summary>
		static T View<T>() where T : Component => Object.FindObjectOfType<T>();

		[Fact]
		public void LoadResetsAReloadedLevel()
		{
			Play(5);
			Example.Host.Run("click buttonPlay", output);
			Assert.Equal(Layout_Name.Gameplay_Field, layout);
			Assert.False(level.battleIsPaused);
			LevelVO_Building home = level.listOfBuildings.First(b => b.playerID == 1);
			float start = home.currentPopulation;
			int buildings = level.listOfBuildings.Count;
			// Frames, a selection, an attack, a new human ID, player 3's AI turned off and Brutal
			// difficulty all change state for the reload to undo.
			Frames(200);
			level.AddSelectedBuilding(home);
			Assert.True(level.Attack(home, level.listOfBuildings.First(b => b.playerID == 0)));
			level.humanID = 2;
			level.players[3].AI = false;
			level.currDifficulty = ModelItem_Mission.Difficulty.Brutal;
			Frames(30);
			Assert.NotEmpty(level.listOfArmies);

			// Reloading mission 5 brings back the start layout and a paused 00:00 clock. It also
			// restores human ID 1, the AI flags, Simple difficulty and the human building's
			// starting population, with no armies or selection. The sorted list again holds only
			// buildings and decors.
			Load(5);
			Assert.Equal(Layout_Name.Gameplay_Start, layout);
			Assert.True(level.battleIsPaused);
			Assert.False(level.battleIsOver);
			Assert.Equal("00:00", level.stringLevelTime);
			Assert.Equal(1, level.humanID);
			Assert.True(level.players[3].AI);
			Assert.False(level.players[1].AI);
			Assert.Equal(ModelItem_Mission.Difficulty.Simple, level.currDifficulty);
			Assert.Empty(level.listOfArmies);
			Assert.Empty(level.listOfSelectedBuildings);
			Assert.Equal(buildings, level.listOfBuildings.Count);
			Assert.Equal(start, level.listOfBuildings.First(b => b.playerID == 1).currentPopulation);
			Assert.Equal(0, level.humanPlayer.GetCounter(LevelVO_Player.Counters.LostUnits_All));
			Assert.Equal(level.listOfBuildings.Count + level.listOfDecors.Count, level.listOfSortedObjects.Length);
		}

		[Fact]
		public void MissionsOneToFourOpenOnTheirTutorialOnce()
		{
			Play(5);
			string[] tutorials = { "Tutorial_M001_SingleAttack", "Tutorial_M002_DoubleAttack", "Tutorial_M003_ForgeShow", "Tutorial_M004_StableShow" };
			// Missions 1 to 4 open paused on their tutorial, showing its text, and showing it sets
			// its completion flag to 1. Only mission 4 is closed, which unpauses onto the field.
			// Mission 5 opens on the briefing.
			for (int num = 1; num <= 5; num++)
			{
				Load(num);
				Assert.True(level.battleIsPaused);
				if (num == 5) { Assert.Equal(Layout_Name.Gameplay_Start, layout); continue; }
				ModelItem_Tutorial tutorial = ModelHost_Tutorials.instance.GetItem(tutorials[num - 1]);
				Assert.Equal(Layout_Name.Gameplay_Tutorial, layout);
				Assert.Equal(tutorial.stringText, View<ViewPanel_LevelTutorial>().text.text);
				Assert.Equal(1, tutorial.sidCompleted.value);
				if (num < 4) continue;
				Example.Host.Run("click buttonClose", output);
				Assert.Equal(Layout_Name.Gameplay_Field, layout);
				Assert.False(level.battleIsPaused);
			}

			// With every tutorial completed, missions 1 to 4 now open on their numbered briefing.
			for (int num = 1; num <= 4; num++)
			{
				Load(num);
				Assert.Equal(Layout_Name.Gameplay_Start, layout);
				Assert.Equal("Briefing #" + num, View<ViewPanel_LevelStart>().labelHeader.text);
			}
		}

		[Fact]
		public void LevelEndCreditsTheRewardsAndOpensTheNextMission()
		{
			// Mission 6 plays map 1: red against blue
			GameSparks.Core.GS.Reset();
			Play(6);
			ModelItem_Mission mission = ModelHost_Missions.instance.GetMission(6), next = ModelHost_Missions.instance.GetMission(7);
			int coins = Model_Wallet.instance.CashCoins, stars = Model_Wallet.instance.CashStars;
			Example.Host.Run("toggle toggleExpert on", output);
			Example.Host.Run("click buttonPlay", output);
			Assert.Equal(ModelItem_Mission.Difficulty.Expert, level.currDifficulty);
			level.CheatWonBattle();

			Assert.Equal(Layout_Name.Gameplay_Victory, layout);
			var view = View<ViewPanel_LevelEnd>();
			Assert.True(view.activeCurrent);
			Assert.Equal("Victory!", view.labelHeader.text);
			// An Expert win on mission 6 adds 675 coins and 3 stars and records Expert as the
			// mission's best. It opens mission 7 and makes it current, and only the first two
			// killed-units labels are shown.
			Assert.Equal(coins + 675, Model_Wallet.instance.CashCoins);
			Assert.Equal(stars + 3, Model_Wallet.instance.CashStars);
			Assert.Equal("+675[Currency_Coins]", view.itemLevelEndScore.labelCoins.text);
			Assert.Equal((int)ModelItem_Mission.Difficulty.Expert, mission.sidDifficulty.value);
			Assert.Equal(1, next.sidAvailability.value);
			Assert.Equal(7, ModelHost_Missions.instance.currMissionNum);
			Assert.Equal(new[] { true, true, false, false }, view.itemKilledUnits.labelPlayers.Select(l => l.gameObject.activeSelf));
			string score = view.itemLevelEndScore.labelScore.text;

			// Replay plays mission 6 again; a defeat credits nothing
			Example.Host.Run("click buttonReplay", output);
			// Replay plays mission 6 again even though 7 is current. The defeat leaves coins at
			// the victory total and sets sidEventSpecialPackHelp to 3.
			Frames(1);
			Assert.Equal(6, level.mission.num);
			level.CheatLostBattle();
			Assert.Equal(Layout_Name.Gameplay_Defeat, layout);
			Assert.Equal("Defeat", View<ViewPanel_LevelEnd>().labelHeader.text);
			Assert.Equal(coins + 675, Model_Wallet.instance.CashCoins);
			Assert.Equal(3, Model_Player.instance.sidEventSpecialPackHelp.value);

			Example.Host.Run("click buttonNext", output);
			Frames(1);
			Assert.Equal("Campaign", Engine.activeScene);

			// The victory's score stands on the campaign board
			Frames(40);
			// Forty frames later, the campaign rank list shows one row, carrying the victory's
			// score text.
			var rows = View<LorvoTix.BattleTime.Campaign.ViewPanel_Navigator>().itemLeaderCampaignRankList.GetComponentsInChildren<LorvoTix.BattleTime.Campaign.Item_Leader>();
			Assert.Equal(new[] { score }, rows.Select(row => row.labelScore.text));
		}
	}
}

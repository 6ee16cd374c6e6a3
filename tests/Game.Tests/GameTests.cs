using System.IO;
using System.Linq;
using Example;
using MiroLor;
using MiroLor.Blitz;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class GameTests : EngineTest, System.IDisposable
	{
		// Common.Binding hooks the backend; the hooks go with the test.
		void System.IDisposable.Dispose()
		{
			GameSparks.Core.GS.GameSparksAvailable = null;
			GameSparks.Core.GS.GameSparksAuthenticated = null;
			base.Dispose();
		}

		// Mission 1 in Game-LowPoly: the screen's centre is the map's origin, home (node 0) is at
		// (-400, 0), the enemy town (node 4) at (400, 0).
		static Model_Level Play(int missionNum = 1)
		{
			ModelHost_Missions.instance.sidCurrentMissionNum.SetValue(missionNum);
			Host.Play("Game-LowPoly");
			Frames(2);
			// Briefing: tap to play, or Play on the difficulties once the mission is passed.
			Host.Run(Host.Find<UIButton>("buttonPlay") ? "click buttonPlay" : "click toolbarBlocker", TextWriter.Null);
			var level = Model_Level.instance;
			Assert.False(level.battleIsPaused);
			level.players[2].AI = false;
			return level;
		}

		static string Label(string name) => Host.Find<UILabel>(name)?.text;

		[Fact]
		public void AVictoryCreditsTheRewardsAndOpensTheNextMission()
		{
			var level = Play();
			var mission = level.mission;
			int coins = Common.Wallet.sidCashCoins.value, stars = Common.Wallet.sidCashStars.value;
			level.listOfBuildings.First(b => b.nodeID == 0).currentPopulation = 80;
			Host.Run("touch rootInput 240 360", TextWriter.Null);
			Assert.Single(level.listOfSelectedBuildings);
			Host.Run("touch rootInput 1040 360", TextWriter.Null);
			Assert.Empty(level.listOfSelectedBuildings);
			Frames(20 * Application.targetFrameRate);

			Assert.NotNull(Host.Find<UIButton>("ViewLayout_Victory/panelMain/buttonNext"));
			Assert.Equal(coins + mission.GetRewardCoins(level.difficulty), Common.Wallet.sidCashCoins.value);
			Assert.Equal(stars + mission.GetRewardStars(level.difficulty), Common.Wallet.sidCashStars.value);
			Assert.Equal("[FFFF00]+" + mission.GetRewardCoins(level.difficulty) + "[-]", Label("ViewLayout_Victory/panelMain/labelCoins"));
			Assert.Equal("1", Label("ViewLayout_Victory/panelMain/labelGrabs"));
			Assert.Equal(1, Common.Missions.GetMission(2).sidAvailability.value);
			Assert.Equal(2, Common.Missions.sidCurrentMissionNum.value);
			Assert.True(mission.sidDifficulty.value >= (int)level.difficulty);
		}

		// Mission 3 is flipped: the level mirrors its points, so the object layer drawing them stays
		// unflipped and a tap on a drawn building picks that building.
		[Fact]
		public void AFlippedMissionDrawsEachBuildingWhereATapPicksIt()
		{
			var level = Play(3);
			Assert.True(level.mission.flipH);
			var layer = Object.FindObjectOfType<MiroLor.Blitz.Game.ViewLayout_Level>().gameLayerObjects1.transform;
			Assert.All(level.listOfBuildings.Where(b => b.layer == 1), b =>
				Assert.Same(b, level.FindNearestBuilding(layer.position + Vector3.Scale(layer.lossyScale, b.position))));
		}

		[Fact]
		public void ADefeatShowsItsStatsAndCreditsNothing()
		{
			var level = Play();
			int coins = Common.Wallet.sidCashCoins.value;
			var enemy = level.listOfBuildings.First(b => b.nodeID == 4);
			enemy.currentPopulation = 80;
			Assert.True(level.Attack(enemy, level.listOfBuildings.First(b => b.nodeID == 0)));
			Frames(20 * Application.targetFrameRate);

			Assert.NotNull(Host.Find<UIButton>("ViewLayout_Defeat/panelMain/buttonReplay"));
			Assert.Equal("[FFFF00]+0[-]", Label("ViewLayout_Defeat/panelMain/labelCoins"));
			Assert.Equal(level.stringLevelTime, Label("ViewLayout_Defeat/panelMain/labelTime"));
			Assert.Equal(coins, Common.Wallet.sidCashCoins.value);
			Assert.Equal(1, Common.Missions.sidCurrentMissionNum.value);
		}
	}
}

/*
 * Runs battles on Model_Level directly, without loading a scene. Start loads a mission built from
 * inline JSON into the shared level, clears every player's AI flag and unpauses. Run then
 * alternates Engine.Frame and level.Update over a span of simulated seconds, and Node finds a
 * building by its node ID.
 */
using System.Linq;
using LorvoTix.BattleTime.Gameplay;
using LorvoTix.Shadow;
using MiroLor;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class BattleTests : EngineTest
	{
		static ModelItem_Mission Mission(int num)
		{
			// For num 1 the JSON gives name M1, Num 1 and map LowPoly_01.
			return new ModelItem_Mission(new JSONObject("{\"Name\":\"M" + num + "\",\"Num\":" + num + ",\"Map\":\"LowPoly_0" + num + "\"}"));
		}

		static Model_Level Start(int num)
		{
			var level = Model_Level.instance;
			level.Load(Mission(num));
			foreach (var p in level.players) p.AI = false;
			level.battleIsPaused = false;
			return level;
		}

		static void Run(Model_Level level, float seconds)
		{
			// t grows by Time.deltaTime on each pass, so a step of 0.25 s makes Run(level, 1) do
			// four passes. Each engine frame runs before its level update.
			for (float t = 0; t < seconds; t += Time.deltaTime) { Engine.Frame(); level.Update(); }
		}

		/// <summary>
		/// First throws when no building carries the node ID.
		/// </summary>
		static LevelVO_Building Node(Model_Level level, int id) => level.listOfBuildings.First(b => b.nodeID == id);

		[Fact]
		public void AStrongAttackCapturesAndAWeakOneDoesNot()
		{
			var level = Start(1);
			// Model_Level.instance and Model_LevelHost.instance are one object.
			Assert.Same(Model_LevelHost.instance, level);
			LevelVO_Building home = Node(level, 0), neutral = Node(level, 2);
			home.currentPopulation = 6;
			Assert.True(level.Attack(home, neutral));
			// The attack sends half the source's population, so 6 leaves 3 at home and 3 on the
			// march.
			Assert.Equal(3, home.currentPopulation);
			Run(level, 10);
			Assert.Equal(0, neutral.playerID);
			// Those 3 bring the neutral to 0, to two decimals, without taking it, and the human's
			// failure counter reads 1.
			Assert.Equal(0, neutral.currentPopulation, 2);
			Assert.Equal(1, level.humanPlayer.GetCounter(LevelVO_Player.Counters.DoneAttacks_Failure));

			int grabbed = -1;
			level.grabBuilding.Listener += (player, b) => grabbed = b.nodeID;
			home.currentPopulation = 40;
			Assert.True(level.Attack(home, neutral));
			Run(level, 10);
			// With 40 at home, 20 set out and take node 2 for player 1. This raises grabBuilding
			// with that node and counts one capture.
			Assert.Equal(1, neutral.playerID);
			Assert.Equal(2, grabbed);
			Assert.Equal(1, level.humanPlayer.GetCounter(LevelVO_Player.Counters.CapturedBuildings_All));
		}
	
		[Fact]
		public void BuildingsGrowAndUpgradeByTheTables()
		{
			var level = Start(1);
			LevelVO_Building home = Node(level, 0), neutral = Node(level, 2);
			Assert.Equal(Model_LevelItem_Building.initialPopulation[0][0], home.maxPopulation);
			Assert.True(home.upgradeReady);
			Run(level, 4);
			Assert.Equal(1, home.level);
			Assert.InRange(home.progressUpgradeValue, 0.7f, 0.9f);
			Run(level, 1.1f);
			Assert.Equal(2, home.level);
			Assert.Equal(Model_LevelItem_Building.initialPopulation[0][1], home.maxPopulation);
			// Right after the second upgrade the population lies between 10 minus the first
			// upgrade cost and 5.2. Ten seconds later it is near 15, while the neutral building
			// holds 3.
			Assert.InRange(home.currentPopulation, 10 - Model_LevelItem_Building.costUpgrade[0][0], 5.2f);
			Run(level, 10);
			Assert.InRange(home.currentPopulation, 14.8f, 15.2f);
			Assert.Equal(3, neutral.currentPopulation);
			Assert.Equal(1, level.humanPlayer.GetCounter(LevelVO_Player.Counters.DoneUpgrades_Level2));
		}

		[Fact]
		public void TheBattleIsWonWhenNoOpponentHoldsABuildingAndLostWhenTheHumanHoldsNone()
		{
			var level = Start(1);
			string result = "";
			level.levelPassed.Listener += () => result += "passed ";
			level.levelPlayed.Listener += () => result += "played ";
			level.levelFailed.Listener += () => result += "failed ";
			Node(level, 0).currentPopulation = 80;
			Assert.True(level.Attack(Node(level, 0), Node(level, 4)));
			Run(level, 25);
			// Taking the enemy town raises levelPassed and then levelPlayed, and never
			// levelFailed. The loss below raises levelFailed alone.
			Assert.Equal("passed played ", result);
			Assert.True(level.battleIsOver);
			Assert.Equal("00:17", level.stringLevelTime);

			level = Start(1);
			result = "";
			Node(level, 4).currentPopulation = 80;
			Assert.True(level.Attack(Node(level, 4), Node(level, 0)));
			Run(level, 25);
			Assert.Equal("failed ", result);
		}
	}
}

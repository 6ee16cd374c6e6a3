/*
 * Builds mission and hero models from inline JSON and checks that rewards, statuses, progress and
 * prices follow their tables. It then loads both editions' mission data: LowPoly through its host
 * singleton, PixelArt through a local host reading a resource. Progress fields are Max fields kept
 * in prefs, so a second model from the same JSON reads what the first stored.
 */
using LorvoTix.Shadow;
using UnityEngine;
using Xunit;
using Difficulty = LorvoTix.Shadow.ModelItem_Mission.Difficulty;

namespace Game.Tests
{
	public class ModelTests : EngineTest
	{
		static ModelItem_Mission Mission()
		{
			// Coins and Stars hold one entry per difficulty. Expert takes the third, 30, and
			// Unreal the fifth, 5.
			return new ModelItem_Mission(new JSONObject("{\"Name\":\"Test_M1\",\"Num\":1,\"Texture\":\"2\",\"Neighbors\":[2],\"Coins\":[10,20,30,40,50],\"Stars\":[1,2,3,4,5]}"));
		}

		static ModelItem_Hero Hero()
		{
			// Three skill values go with two skill prices, and two boost values and durations go
			// with one boost price.
			return new ModelItem_Hero(new JSONObject("{\"Name\":\"Test_H\",\"Skill\":\"ArmySpeed\",\"Boost\":\"BuildingArmor\",\"SkillValues\":[1,1.1,1.2],\"SkillPrices\":[100,200],\"BoostValues\":[1.5,2],\"BoostDurations\":[5,8],\"BoostPrices\":[300]}"));
		}

		[Fact]
		public void MissionRewardsAndStatusFollowTheDifficulty()
		{
			// The status and title strings are read from these statics.
			ModelItem_Mission.MissionStatusActive = "active";
			ModelItem_Mission.MissionStatusPassed = "passed";
			ModelItem_Mission.DifficultyTitleNormal = "normal";
			var m = Mission();
			Assert.Equal(30, m.GetRewardCoins(Difficulty.Expert));
			Assert.Equal(5, m.GetRewardStars(Difficulty.Unreal));
			Assert.False(m.completed);
			Assert.Equal("active", m.GetMissionStatus(Difficulty.Simple));

			// sidDifficulty starts at -1. Raising it to Simple completes the mission, marks Simple
			// passed, leaves Normal active and makes Normal the next difficulty.
			m.sidDifficulty.MaxValue((int)Difficulty.Simple);
			Assert.True(m.completed);
			Assert.Equal("passed", m.GetMissionStatus(Difficulty.Simple));
			Assert.Equal("active", m.GetMissionStatus(Difficulty.Normal));
			Assert.Equal(Difficulty.Normal, m.nextDifficulty);
			Assert.Equal("normal", m.nextDifficultyTitle);
		}

		[Fact]
		public void MissionProgressOnlyGrowsAndPersists()
		{
			var m = Mission();
			Assert.Equal(-1, m.sidDifficulty.value);
			Assert.False(m.availability);
			m.sidAvailability.MaxValue(1);
			m.sidDifficulty.MaxValue(3);
			m.sidDifficulty.MaxValue(1);
			Assert.Equal(3, m.sidDifficulty.value);
			Assert.Equal(ShadowPrefs.Field.ChangeType.Max, m.sidAvailability.changeType);
			Assert.Equal(ShadowPrefs.Field.ChangeType.Max, m.sidDifficulty.changeType);

			var again = Mission();
			Assert.True(again.availability);
			Assert.Equal(3, again.sidDifficulty.value);
		}

		[Fact]
		public void HeroPricesStopAtTheMaximumLevel()
		{
			var h = Hero();
			Assert.Equal(100, h.skillNextPriceCoins);
			Assert.Equal(1f, h.skillCurrValue);
			h.sidCurrentSkill.IncValue(1);
			Assert.Equal(200, h.skillNextPriceCoins);
			Assert.False(h.IsSkillMax());
			// Level 6 runs past the three skill values: the value stays at the last, 1.2, and the
			// next price is 0.
			h.sidCurrentSkill.IncValue(5);
			Assert.True(h.IsSkillMax());
			Assert.Equal(0, h.skillNextPriceCoins);
			Assert.Equal(1.2f, h.skillCurrValue);

			Assert.Equal(300, h.boostNextPriceCoins);
			h.sidCurrentBoost.IncValue(1);
			Assert.True(h.IsBoostMax());
			Assert.Equal(8f, h.boostCurrDuration);
		}

		class PixelMissions : ModelHost<PixelMissions, ModelItem_Mission>
		{
			/// <summary>
			/// Parses the text asset at the given Resources path with the host's Parse.
			/// </summary>
			public void Load(string path) { Parse(new JSONObject(Resources.Load<TextAsset>(path).text)); }
		}

		[Fact]
		public void BothEditionsLoadTheirData()
		{
			var lowPoly = MiroLor.Blitz.ModelHost_Missions.instance;
			Assert.Equal(12, lowPoly.collection.Count);
			Assert.True(lowPoly.GetMission(1).availability);
			Assert.Equal(7, lowPoly.GetMission(7).num);
			Assert.NotNull(MiroLor.Blitz.ModelHost_Heroes.instance.currentHero);
			Assert.NotNull(MiroLor.Blitz.ModelHost_Tutorials.instance.GetTutorial("Tutorial_M003_FortShow"));
			Assert.NotEmpty(MiroLor.Blitz.ModelHost_Notes.instance.collectionGame);
			Assert.NotEmpty(MiroLor.Blitz.ModelHost_Notes.instance.collectionMenu);

			PixelMissions.instance.Load("HostsJSON/ModelHost_Missions");
			Assert.Equal(12, PixelMissions.instance.valueCollection.Count);
			Assert.Equal("PixelArt_03", PixelMissions.instance.GetItem("Mission_03").map);
		}
	}
}

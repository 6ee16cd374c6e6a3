/*
 * Builds an award from JSON and tracks a persisted counter against its goals, which are expected
 * in ascending order. The level is how many goals the counter has reached, and finish, both
 * percentages and the reward text all follow from that level and the Finish and Reward arrays. The
 * counter rises in two ways, IncCounter and SetAchievement, and only IncCounter fires
 * onRewardProgressComplete for the goals it crosses.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace LorvoTix.Shadow
{
	/// <summary>
	/// An award: a persisted counter and a row of goals ("Finish"), each handing on its reward in
	/// coins ("Reward") when the counter reaches it. The backend knows it by name, the platforms by
	/// the bundle id and the name in lower case.
	/// </summary>
	public class ModelItem_Award : ModelItem<ModelItem_Award>
	{
		/// <summary>
		/// ModelHost_Awards finds an award by the counter's ToString(), so an award's ID must spell
		/// a member exactly, for example LevelPassed.
		/// </summary>
		public enum Counters
		{
			LevelFailed, LevelPassed, PlayerGotCoins, PlayerGotStars,
			PlayerPassedMissions_All, PlayerPassedMissions_Simple, PlayerPassedMissions_Normal, PlayerPassedMissions_Expert, PlayerPassedMissions_Brutal, PlayerPassedMissions_Unreal,
			PlayerKilledUnits_All, PlayerKilledUnits_Defense, PlayerKilledUnits_Capture, PlayerKilledUnits_Crusade, PlayerKilledUnits_Normal, PlayerKilledUnits_Speedy, PlayerKilledUnits_Strong,
			PlayerLostUnits_All, PlayerLostUnits_Defense, PlayerLostUnits_Capture, PlayerLostUnits_Crusade, PlayerLostUnits_Normal, PlayerLostUnits_Speedy, PlayerLostUnits_Strong,
			PlayerDoneUpgrades_All, PlayerDoneUpgrades_Level2, PlayerDoneUpgrades_Level3, PlayerDoneUpgrades_Level4, PlayerDoneUpgrades_Level5,
			PlayerLostBuildings_All, PlayerLostBuildings_Casarm, PlayerLostBuildings_Castle, PlayerLostBuildings_Cannon, PlayerLostBuildings_Smithy, PlayerLostBuildings_Stable,
			PlayerLostBuildings_Level1, PlayerLostBuildings_Level2, PlayerLostBuildings_Level3, PlayerLostBuildings_Level4, PlayerLostBuildings_Level5,
			PlayerCapturedBuildings_All, PlayerCapturedBuildings_Casarm, PlayerCapturedBuildings_Castle, PlayerCapturedBuildings_Cannon, PlayerCapturedBuildings_Smithy, PlayerCapturedBuildings_Stable,
			PlayerCapturedBuildings_Level1, PlayerCapturedBuildings_Level2, PlayerCapturedBuildings_Level3, PlayerCapturedBuildings_Level4, PlayerCapturedBuildings_Level5,
			PlayerDoneAttacks_Success, PlayerDoneAttacks_Failure,
			PlayerGotSkillUps_All, PlayerGotSkillUps_AA, PlayerGotSkillUps_AP, PlayerGotSkillUps_AS, PlayerGotSkillUps_BA, PlayerGotSkillUps_BP, PlayerGotSkillUps_BS,
			PlayerGotBoostUps_All, PlayerGotBoostUps_AA, PlayerGotBoostUps_AP, PlayerGotBoostUps_AS, PlayerGotBoostUps_BA, PlayerGotBoostUps_BP, PlayerGotBoostUps_BS,
		}

		/// <summary>
		/// The ModelHost_Awards constructor replaces this with the localised text, which is shown
		/// instead of a reward once every goal is reached.
		/// </summary>
		public static string AwardStatusPassed = "AwardStatus_Passed";

		public ShadowPrefs.FieldInt sidCounter;
		/// <summary>
		/// It starts as an empty handler, so IncCounter can call it without a null check; its
		/// arguments are the currency and the amount.
		/// </summary>
		public Action<string, int> onRewardProgressComplete = (type, amount) => { };
		private int[] _finish = new int[0];
		private int[] _reward = new int[0];

		public ModelItem_Award() { }

		public ModelItem_Award(JSONObject jo)
		{
			FromJSON(jo);
		}

		public override void FromJSON(ShadowJSON jo)
		{
			base.FromJSON(jo);

			// For example, bundle identifier "x.y" and name "LevelPassed" give "x.y.levelpassed",
			// which GCID, GYID and AMID share, while GSID keeps the plain name.
			id = Application.bundleIdentifier + "." + name.ToLower();
			GSID = name;
			GCID = GYID = AMID = id;
			iconName = "Icon_Award_" + name;
			_finish = Numbers(jo["Finish"]);
			_reward = Numbers(jo["Reward"]);
			// The key is "Award_<name>.Counter" and it starts at 0; it needs name, so it must come
			// after base.FromJSON.
			sidCounter = new ShadowPrefs.FieldInt(this, "Award_" + name + ".Counter", 0, ShadowPrefs.Field.ChangeType.Max);
		}

		static int[] Numbers(JSONObject jo)
		{
			// A missing array gives no goals or rewards, and each entry is read as an int.
			return jo ? jo.list.Select(x => x.i).ToArray() : new int[0];
		}

		public string id { get; private set; }
		public string GSID { get; private set; }
		public string GCID { get; private set; }
		public string GYID { get; private set; }
		public string AMID { get; private set; }
		public string iconName { get; private set; }

		/// <summary>
		/// The goals reached so far.
		/// </summary>
		public int level
		{
			// This counts the goals at or below the counter: Finish [10, 50, 100] with a counter
			// of 60 gives 2.
			get { return _finish.Count(f => sidCounter.value >= f); }
		}

		/// <summary>
		/// The goal being worked towards (the last one once all are reached).
		/// </summary>
		public int finish
		{
			// In the same case this gives 100; with no goals it gives 0, which avoids indexing an
			// empty array.
			get { return _finish.Length == 0 ? 0 : _finish[Math.Min(level, _finish.Length - 1)]; }
		}

		public float levelPercentCompleted
		{
			get
			{
				// In the example, from is 50, so the result is (60 - 50) * 100 / (100 - 50) = 20;
				// once every goal is reached, or when none are defined, it returns 100.
				if (level >= _finish.Length) return 100f;
				int from = level > 0 ? _finish[level - 1] : 0;
				return Mathf.Clamp((sidCounter.value - from) * 100f / (finish - from), 0f, 100f);
			}
		}

		public double awardPercentCompleted
		{
			// This measures progress towards the last goal, capped at 100, so 60 of 100 gives 60.
			get { return _finish.Length == 0 ? 0.0 : Math.Min(100.0, sidCounter.value * 100.0 / _finish[_finish.Length - 1]); }
		}

		public string iconDifficulty
		{
			get { return "Icon_AwardLevel_" + level; }
		}

		public string headerText
		{
			get { return IServiceLocalization_Local.instance.Get("Award_Header_" + name); }
		}

		public string descriptionText
		{
			get { return ShadowTools.TryFormat(IServiceLocalization_Local.instance.Get("Award_Description_" + name), finish); }
		}

		public string stringCurrentReward
		{
			// The reward for the goal in progress is 0 when Reward is shorter than Finish.
			get { return level >= _finish.Length ? AwardStatusPassed : ShadowTools.TryFormat(IServiceLocalization_Local.instance.Get("Award_Reward"), _reward.ElementAtOrDefault(level)); }
		}

		/// <summary>
		/// Each goal the counter passes hands on its reward in coins.
		/// </summary>
		public void IncCounter(int value)
		{
			int before = level;
			sidCounter.IncValue(value);
			// A counter rising from 8 to 53 moves the level from 0 to 2 and fires the rewards at
			// indexes 0 and 1, in that order.
			for (int i = before; i < level; i++) onRewardProgressComplete("Coins", _reward.ElementAtOrDefault(i));
		}

		/// <summary>
		/// The progress a platform kept raises the counter (it never lowers it).
		/// </summary>
		public void SetAchievement(IAchievement achievement)
		{
			// A platform percentage is mapped onto the last goal, so 60 percent of 100 gives 60;
			// with no goals nothing changes.
			if (_finish.Length > 0) sidCounter.MaxValue((int)(achievement.percentCompleted * _finish[_finish.Length - 1] / 100.0));
		}
	}
}

/*
 * Builds a hero from JSON: its color, one skill type and one boost type, value, duration and price
 * tables indexed by level, and two persisted level counters. A missing table falls back to a
 * single default entry, so each max level (table length minus one) is at least 0. Every getter
 * clamps the stored level into range before indexing, so a stored level above the table still
 * reads the last entry. The display strings combine localised formats with these levels, values
 * and prices.
 */
using UnityEngine;
using MiroLor.Blitz;

namespace LorvoTix.Shadow
{
	/// <summary>
	/// A hero with one skill and one boost, each raised level by level for coins. Level 0 is the
	/// first entry of the value tables; the last entry is the maximum.
	/// </summary>
	public class ModelItem_Hero : ModelItem<ModelItem_Hero>
	{
		public enum Prefs
		{
			CurrentSkill,
			CurrentBoost
		}

		// Set by the LowPoly heroes host from its JSON.
		public static Color32 SkillArmyArmorColor, SkillArmyPowerColor, SkillArmySpeedColor;
		public static Color32 SkillBuildingArmorColor, SkillBuildingPowerColor, SkillBuildingSpeedColor;
		public static Color32 BoostArmyArmorColor, BoostArmyPowerColor, BoostArmySpeedColor;
		public static Color32 BoostBuildingArmorColor, BoostBuildingPowerColor, BoostBuildingSpeedColor;

		public ShadowPrefs.FieldInt sidCurrentSkill;
		public ShadowPrefs.FieldInt sidCurrentBoost;

		public Color32 color { get; protected set; }
		public Enum_Skills skill { get; protected set; }
		public Enum_Boosts boost { get; protected set; }
		/// <summary>
		/// Each value table holds one entry per level, while each price table holds the cost of
		/// moving up from a level.
		/// </summary>
		float[] _skillValues, _boostValues, _boostDurations;
		int[] _skillPrices, _boostPrices;

		public ModelItem_Hero() { }
		public ModelItem_Hero(JSONObject jo) { FromJSON(jo); }

		/// <summary>
		/// {"Name", "Color":[r,g,b,a], "Skill", "Boost", "SkillValues", "SkillPrices", "BoostValues",
		/// "BoostDurations", "BoostPrices"}; a price table holds the cost of each next level.
		/// </summary>
		public override void FromJSON(ShadowJSON jo)
		{
			base.FromJSON(jo);
			var c = jo["Color"];
			// Each channel is a JSON number cast to byte, so 0 to 255 is expected; without "Color"
			// the hero is white.
			color = c ? new Color32((byte)c[0].f, (byte)c[1].f, (byte)c[2].f, (byte)c[3].f) : ShadowPalette.White;
			skill = ShadowTools.ToEnum(jo["Skill"].str, Enum_Skills.ArmyArmor);
			boost = ShadowTools.ToEnum(jo["Boost"].str, Enum_Boosts.ArmyArmor);
			_skillValues = Floats(jo["SkillValues"], 1f);
			_boostValues = Floats(jo["BoostValues"], 1f);
			_boostDurations = Floats(jo["BoostDurations"], 0f);
			// Prices are read as floats and truncated, so 99.9 becomes 99; missing prices become
			// {0}, which makes the next level cost nothing.
			_skillPrices = System.Array.ConvertAll(Floats(jo["SkillPrices"], 0f), p => (int)p);
			_boostPrices = System.Array.ConvertAll(Floats(jo["BoostPrices"], 0f), p => (int)p);
			// For a hero named "Archer" the key is "Hero_Archer.CurrentSkill", starting at level
			// 0.
			sidCurrentSkill = new ShadowPrefs.FieldInt(this, "Hero_" + name + "." + Prefs.CurrentSkill, 0, ShadowPrefs.Field.ChangeType.Max);
			sidCurrentBoost = new ShadowPrefs.FieldInt(this, "Hero_" + name + "." + Prefs.CurrentBoost, 0, ShadowPrefs.Field.ChangeType.Max);
		}

		static float[] Floats(JSONObject array, float none)
		{
			var result = new float[array ? array.Count : 0];
			for (int i = 0; i < result.Length; i++) result[i] = array[i].f;
			// A missing or empty array yields {none}: no SkillValues gives {1}, a single level 0
			// with value 1, and no BoostDurations gives {0}.
			return result.Length > 0 ? result : new[] { none };
		}

		/// <summary>
		/// For example, a stored 7 with max 4 reads as 4, and a negative value reads as 0.
		/// </summary>
		static int Level(ShadowPrefs.FieldInt field, int max) { return Mathf.Clamp(field.value, 0, max); }
		/// <summary>
		/// With prices [100, 250] and three levels, level 0 costs 100, level 1 costs 250, and level
		/// 2 is the max, so the cost is 0; a short table reuses its last price.
		/// </summary>
		static int Price(int[] prices, int level, bool max) { return max ? 0 : prices[Mathf.Min(level, prices.Length - 1)]; }

		public string title { get { return Localization.Get("Hero_Title_" + name); } }

		// Skill

		public int skillLevel { get { return Level(sidCurrentSkill, skillMaxLevel); } }
		public int skillMaxLevel { get { return _skillValues.Length - 1; } }
		public bool IsSkillMax() { return skillLevel >= skillMaxLevel; }
		public float skillCurrValue { get { return _skillValues[skillLevel]; } }
		public string skillHeader { get { return Localization.Get("Skill_Header_" + skill); } }
		public string skillSpriteName { get { return "Skill_" + skill; } }
		/// <summary>
		/// The localised format receives the current level and the max level as its two arguments.
		/// </summary>
		public string skillLevelHeader { get { return ShadowTools.TryFormat(Localization.Get("Hero_LevelHeader"), skillLevel, skillMaxLevel); } }
		public string skillCurrParams { get { return SkillParams(skillLevel); } }
		/// <summary>
		/// At max level the next parameters repeat the current ones, because the level is capped.
		/// </summary>
		public string skillNextParams { get { return SkillParams(Mathf.Min(skillLevel + 1, skillMaxLevel)); } }
		public int skillNextPriceCoins { get { return Price(_skillPrices, skillLevel, IsSkillMax()); } }
		public string skillPriceParams { get { return ShadowTools.TryFormat(Localization.Get("Hero_PriceParams"), skillNextPriceCoins); } }

		string SkillParams(int level)
		{
			// The value is passed minus 1, so a multiplier of 1.25 is shown through the format as
			// 0.25.
			return ShadowTools.TryFormat(Localization.Get("Skill_Params"), skill, _skillValues[level] - 1);
		}

		// Boost

		public int boostLevel { get { return Level(sidCurrentBoost, boostMaxLevel); } }
		public int boostMaxLevel { get { return _boostValues.Length - 1; } }
		public bool IsBoostMax() { return boostLevel >= boostMaxLevel; }
		public float boostCurrValue { get { return _boostValues[boostLevel]; } }
		/// <summary>
		/// The durations table may be shorter than the values table, in which case its last entry
		/// covers the higher levels.
		/// </summary>
		public float boostCurrDuration { get { return _boostDurations[Mathf.Min(boostLevel, _boostDurations.Length - 1)]; } }
		public string boostHeader { get { return Localization.Get("Boost_Header_" + boost); } }
		public string boostSpriteName { get { return "Boost_" + boost; } }
		public string boostLevelHeader { get { return ShadowTools.TryFormat(Localization.Get("Hero_LevelHeader"), boostLevel, boostMaxLevel); } }
		public string boostCurrParams { get { return BoostParams(boostLevel); } }
		public string boostNextParams { get { return BoostParams(Mathf.Min(boostLevel + 1, boostMaxLevel)); } }
		public int boostNextPriceCoins { get { return Price(_boostPrices, boostLevel, IsBoostMax()); } }
		public string boostPriceParams { get { return ShadowTools.TryFormat(Localization.Get("Hero_PriceParams"), boostNextPriceCoins); } }

		string BoostParams(int level)
		{
			return ShadowTools.TryFormat(Localization.Get("Boost_Params"), boost, _boostValues[level] - 1, _boostDurations[Mathf.Min(level, _boostDurations.Length - 1)]);
		}
	}
}

using System.Collections.Generic;
using UnityEngine;

namespace LorvoTix.Shadow
{
	/// <summary>
	/// One mission of the map: its place, level map and rewards per difficulty, and the player's
	/// progress on it (availability and the highest difficulty passed, which only grow).
	/// </summary>
	public class ModelItem_Mission : ModelItem<ModelItem_Mission>
	{
		public enum Difficulty
		{
			Simple,
			Normal,
			Expert,
			Brutal,
			Unreal
		}

		public enum Prefs
		{
			Difficulty,
			Availability
		}

		// Localised once by the missions host.
		public static string DifficultyTitleSimple, DifficultyTitleNormal, DifficultyTitleExpert, DifficultyTitleBrutal, DifficultyTitleUnreal;
		public static string MissionStatusActive, MissionStatusPassed;
		public static string FormatItemMissionHeader, FormatItemMissionReward, FormatItemMissionDetail;
		/// <summary>
		/// Once this difficulty is passed the player may choose the next one.
		/// </summary>
		public static int MinDifficulty = (int)Difficulty.Simple;

		/// <summary>
		/// The highest difficulty passed, -1 while none is.
		/// </summary>
		public ShadowPrefs.FieldInt sidDifficulty;
		/// <summary>
		/// Above 0 once the mission is open.
		/// </summary>
		public ShadowPrefs.FieldInt sidAvailability;

		public int num { get; protected set; }
		public string map { get; protected set; }
		public string texture { get; protected set; }
		public bool flipH { get; protected set; }
		public bool flipV { get; protected set; }
		public Vector2 point { get; protected set; }
		public List<int> neighbors { get; protected set; }
		int[] _coins, _stars;

		public ModelItem_Mission() { }
		public ModelItem_Mission(JSONObject jo) { FromJSON(jo); }

		/// <summary>
		/// {"Name", "Num", "Map", "Texture", "FlipH", "FlipV", "Point":[x,y], "Neighbors":[num..],
		/// "Availability" (1 = open from the start), "Coins" and "Stars" (one per difficulty)}.
		/// </summary>
		public override void FromJSON(ShadowJSON jo)
		{
			base.FromJSON(jo);
			num = jo["Num"].i;
			map = jo["Map"] ? jo["Map"].str : null;
			texture = jo["Texture"] ? jo["Texture"].str : "1";
			flipH = jo["FlipH"] && jo["FlipH"].b;
			flipV = jo["FlipV"] && jo["FlipV"].b;
			point = jo["Point"] ? new Vector2(jo["Point"][0].f, jo["Point"][1].f) : Vector2.zero;
			neighbors = Ints(jo["Neighbors"]);
			_coins = Ints(jo["Coins"]).ToArray();
			_stars = Ints(jo["Stars"]).ToArray();
			sidDifficulty = new ShadowPrefs.FieldInt(this, name + "." + Prefs.Difficulty, -1, ShadowPrefs.Field.ChangeType.Max);
			sidAvailability = new ShadowPrefs.FieldInt(this, name + "." + Prefs.Availability, jo["Availability"] ? jo["Availability"].i : 0, ShadowPrefs.Field.ChangeType.Max);
		}

		static List<int> Ints(JSONObject array)
		{
			var result = new List<int>();
			for (int i = 0; array && i < array.Count; i++) result.Add(array[i].i);
			return result;
		}

		public bool completed { get { return sidDifficulty.value >= (int)Difficulty.Simple; } }
		public bool availability { get { return sidAvailability.value > 0; } }

		/// <summary>
		/// The difficulty after the highest one passed; Unreal once all are.
		/// </summary>
		public Difficulty nextDifficulty
		{
			get { return (Difficulty)Mathf.Min(sidDifficulty.value + 1, (int)Difficulty.Unreal); }
		}

		public string nextDifficultyTitle { get { return GetDifficultyTitle(nextDifficulty); } }
		public string nextSpriteDifficultyName { get { return "Difficulty_" + ((int)nextDifficulty + 1); } }
		public string lastMissionStatus { get { return GetMissionStatus(nextDifficulty); } }
		public string formatItemMissionReward
		{
			get { return ShadowTools.TryFormat(FormatItemMissionReward, GetRewardCoins(nextDifficulty), GetRewardStars(nextDifficulty)); }
		}

		public string GetDifficultyTitle(Difficulty difficulty)
		{
			switch (difficulty)
			{
				case Difficulty.Simple: return DifficultyTitleSimple;
				case Difficulty.Normal: return DifficultyTitleNormal;
				case Difficulty.Expert: return DifficultyTitleExpert;
				case Difficulty.Brutal: return DifficultyTitleBrutal;
				default: return DifficultyTitleUnreal;
			}
		}

		public string GetMissionStatus(Difficulty difficulty)
		{
			return sidDifficulty.value >= (int)difficulty ? MissionStatusPassed : MissionStatusActive;
		}

		public int GetRewardCoins(Difficulty difficulty) { return Reward(_coins, difficulty); }
		public int GetRewardStars(Difficulty difficulty) { return Reward(_stars, difficulty); }

		static int Reward(int[] table, Difficulty difficulty)
		{
			return table.Length == 0 ? 0 : table[Mathf.Clamp((int)difficulty, 0, table.Length - 1)];
		}
	}
}

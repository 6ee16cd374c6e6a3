using UnityEngine;

namespace MiroLor
{
    /// <summary>
    /// One side of the battle: 0 is neutral, 1 to 4 are red, blue, green and yellow.
    /// </summary>
    public class LevelVO_Player
    {
        public enum Counters
        {
            KilledUnits_All, KilledUnits_Defense, KilledUnits_Capture, KilledUnits_Crusade, KilledUnits_Normal, KilledUnits_Speedy, KilledUnits_Strong,
            LostUnits_All, LostUnits_Defense, LostUnits_Capture, LostUnits_Crusade, LostUnits_Normal, LostUnits_Speedy, LostUnits_Strong,
            DoneUpgrades_All, DoneUpgrades_Level2, DoneUpgrades_Level3, DoneUpgrades_Level4, DoneUpgrades_Level5,
            LostBuildings_All, LostBuildings_Casarm, LostBuildings_Castle, LostBuildings_Cannon, LostBuildings_Smithy, LostBuildings_Stable,
            LostBuildings_Level1, LostBuildings_Level2, LostBuildings_Level3, LostBuildings_Level4, LostBuildings_Level5,
            CapturedBuildings_All, CapturedBuildings_Casarm, CapturedBuildings_Castle, CapturedBuildings_Cannon, CapturedBuildings_Smithy, CapturedBuildings_Stable,
            CapturedBuildings_Level1, CapturedBuildings_Level2, CapturedBuildings_Level3, CapturedBuildings_Level4, CapturedBuildings_Level5,
            DoneAttacks_Success, DoneAttacks_Failure
        }

        public static readonly string[] ColorNames = { "Gray", "Red", "Blue", "Green", "Yellow" };
        public static readonly Color32[] Color32Values = { new Color32(128, 128, 128, 255), new Color32(255, 0, 0, 255), new Color32(0, 0, 255, 255), new Color32(0, 255, 0, 255), new Color32(255, 255, 0, 255) };
        public static readonly Color[] ColorValues = { Color32Values[0], Color32Values[1], Color32Values[2], Color32Values[3], Color32Values[4] };
        /// <summary>
        /// Population of every side, the neutral one included.
        /// </summary>
        public static float allResources;

        public readonly int ID;
        public bool AI;
        /// <summary>
        /// Population in the side's buildings and armies.
        /// </summary>
        public float curResources;
        /// <summary>
        /// Seconds left of each boost, indexed by Enum_Boosts; a boost is on while above 0.
        /// </summary>
        public float[] boostTimers = new float[(int)Blitz.Enum_Boosts.Count];
        /// <summary>
        /// Multipliers by Enum_Skills: the skill always applies, the boost while its timer runs.
        /// </summary>
        public float[] skillValues = { 1, 1, 1, 1, 1, 1 };
        public float[] boostValues = { 1, 1, 1, 1, 1, 1 };

        private readonly float[] _counters = new float[System.Enum.GetValues(typeof(Counters)).Length];

        public LevelVO_Player(int id) { ID = id; }

        public int GetCounter(Counters counter) { return (int)(_counters[(int)counter] + 0.5f); }
        public void AddCounter(Counters counter, float value) { _counters[(int)counter] += value; }

        public float Effect(int skill) { return skillValues[skill] * (boostTimers[skill] > 0 ? boostValues[skill] : 1); }
    }
}

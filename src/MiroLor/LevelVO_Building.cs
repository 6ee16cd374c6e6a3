using System.Collections.Generic;
using UnityEngine;
using LorvoTix.BattleTime.Gameplay;
using MiroLor.Blitz.MapMaker;

namespace MiroLor
{
    /// <summary>
    /// A building of the battle. Its capacity, growth, upgrade cost, radius and army strength come
    /// from the balance tables by type and level, times its owner's skills and boosts.
    /// </summary>
    public class LevelVO_Building : Model_LevelItem_Building
    {
        public class Route
        {
            public List<LevelVO_Node> trajectory = new List<LevelVO_Node>();
        }

        public static List<SFSpriteset> spritesetCannon, spritesetForge, spritesetFort, spritesetOutpost, spritesetStable, spritesetTown;

        public readonly Signal<LevelVO_Building> changedState = new Signal<LevelVO_Building>();
        public readonly Signal<LevelVO_Building> changedLevel = new Signal<LevelVO_Building>();
        public readonly Signal<Vector2> shot = new Signal<Vector2>();
        public readonly Signal select = new Signal();
        public readonly Signal attack = new Signal();
        public readonly Signal fight = new Signal();

        public int nodeID;
        public MapVO_Building.Type type;
        public int level = 1;
        public int playerID;
        public LevelVO_Player currentPlayer;
        public bool Selected;
        public float currentPopulation;
        /// <summary>
        /// Time spent full towards the next level, 0 to 1.
        /// </summary>
        public float progressUpgradeValue;
        public float shotTimer;

        int T { get { return (int)type; } }
        int L { get { return level - 1; } }
        float Skill(Blitz.Enum_Skills skill) { return playerID == 0 ? 1 : currentPlayer.Effect((int)skill); }

        public float maxPopulation { get { return initialPopulation[T][L]; } }
        /// <summary>
        /// The capacity at the last level: equal to maxPopulation once no upgrade is left.
        /// </summary>
        public float limPopulation { get { return initialPopulation[T][4]; } }
        /// <summary>
        /// Units grown per second; neutral buildings do not grow.
        /// </summary>
        public float curBuildingSpeed { get { return playerID == 0 ? 0 : buildingSpeed[T][L] * Skill(Blitz.Enum_Skills.BuildingSpeed); } }
        public float curBuildingArmor { get { return buildingArmor[T][L] * Skill(Blitz.Enum_Skills.BuildingArmor); } }
        public float curBuildingPower { get { return buildingPower[T][L] * Skill(Blitz.Enum_Skills.BuildingPower); } }
        /// <summary>
        /// Population a shot costs (Cannon, Outpost); 0 for buildings that do not shoot.
        /// </summary>
        public float curCostEffect { get { return costEffect[T][L]; } }
        public float CurrentRadiusEffect { get { return radiusEffect[T][L]; } }
        public float curCostUpgrade { get { return costUpgrade[T][L]; } }
        public Model_LevelItem_Army.Type curArmyType { get { return armyType[T]; } }
        public float curArmyPower { get { return armyPower[T][L] * Skill(Blitz.Enum_Skills.ArmyPower); } }
        public float curArmyArmor { get { return armyArmor[T][L] * Skill(Blitz.Enum_Skills.ArmyArmor); } }
        public float curArmySpeed { get { return armySpeed[T][L] * Skill(Blitz.Enum_Skills.ArmySpeed); } }
        public bool upgradeReady { get { return level < 5 && playerID != 0 && currentPopulation >= maxPopulation + (curBuildingSpeed > 0 ? 0 : 1); } }

        public List<SFSpriteset> spriteset
        {
            get
            {
                switch (type)
                {
                    case MapVO_Building.Type.Fort: return spritesetFort;
                    case MapVO_Building.Type.Stable: return spritesetStable;
                    case MapVO_Building.Type.Forge: return spritesetForge;
                    case MapVO_Building.Type.Cannon: return spritesetCannon;
                    case MapVO_Building.Type.Outpost: return spritesetOutpost;
                    default: return spritesetTown;
                }
            }
        }
    }
}

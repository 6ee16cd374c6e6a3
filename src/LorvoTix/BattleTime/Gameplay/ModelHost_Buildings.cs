/*
 * Fills the static balance tables on Model_LevelItem_Building once, the first time the lazy
 * singleton is reached through instance or Instantiate. Each table has six slots, and each slot
 * holds five values, so a value is read as table[slot][step]. The private constructor reallocates
 * every table and then fills the slots in the order 4, 3, 1, 5, 2, 0. Every slot receives every
 * table, so that order has no effect on the result.
 */
using System;
using LorvoTix.BattleTime;
namespace LorvoTix.BattleTime.Gameplay
{
	public class ModelHost_Buildings
	{
		/// <summary>
		/// Null until the first read of instance and never cleared here, so the tables below are
		/// built only once.
		/// </summary>
		private static ModelHost_Buildings _instance;
		
		/// <summary>
		/// Private, so the only way to build the tables is through instance. A slot without its own
		/// values for a table gets new float[5], which holds five zeros.
		/// </summary>
		private ModelHost_Buildings()
		{
			// Outer arrays are sized 6, so valid slot indices are 0 to 5; index 6 would throw
			// IndexOutOfRangeException.
			Model_LevelItem_Building.armyType = new Model_LevelItem_Army.Type [6];
			Model_LevelItem_Building.ratingForAttack = new float [6];
			Model_LevelItem_Building.ratingForSupport = new float [6];
			Model_LevelItem_Building.ratingForProtect = new float [6];
			Model_LevelItem_Building.ratingForUpgrade = new float [6];
			Model_LevelItem_Building.ratingForCapture = new float [6];
			// These tables are jagged, and their outer entries start as null. Each one gets a
			// five-element array below, and a table[slot][step] read before that would throw
			// NullReferenceException.
			Model_LevelItem_Building.costEffect = new float [6][];
			Model_LevelItem_Building.radiusEffect = new float [6][];
			Model_LevelItem_Building.initialPopulation = new float [6][];
			Model_LevelItem_Building.costUpgrade = new float [6][];
			Model_LevelItem_Building.armyArmor = new float [6][];
			Model_LevelItem_Building.armyPower = new float [6][];
			Model_LevelItem_Building.armySpeed = new float [6][];
			Model_LevelItem_Building.buildingArmor = new float [6][];
			Model_LevelItem_Building.buildingPower = new float [6][];
			Model_LevelItem_Building.buildingSpeed = new float [6][];
			// Slots 4 and 5 are the only slots with nonzero radiusEffect and costEffect.
			Model_LevelItem_Building.armyType[4] = Model_LevelItem_Army.Type.Normal;
			Model_LevelItem_Building.ratingForAttack[4] = 1f;
			Model_LevelItem_Building.ratingForSupport[4] = 1f;
			Model_LevelItem_Building.ratingForProtect[4] = 2.2f;
			Model_LevelItem_Building.ratingForUpgrade[4] = 2f;
			Model_LevelItem_Building.ratingForCapture[4] = 1.6f;
			// Rises by 10 per step, from 110f at step 0 to 150f at step 4.
			Model_LevelItem_Building.radiusEffect[4] = new float[]
			{
				110f,
				120f,
				130f,
				140f,
				150f
			};
			// Goes up 10f per step, so step 0 gives 10f and step 4 gives 50f. All six slots share
			// this table, and they also share costUpgrade's 5f-per-step table.
			Model_LevelItem_Building.initialPopulation[4] = new float[]
			{
				10f,
				20f,
				30f,
				40f,
				50f
			};
			// Falls by 0.025 per step: step 0 gives 0.3f, step 2 gives 0.25f and step 4 gives
			// 0.2f.
			Model_LevelItem_Building.costEffect[4] = new float[]
			{
				0.3f,
				0.275f,
				0.25f,
				0.225f,
				0.2f
			};
			Model_LevelItem_Building.costUpgrade[4] = new float[]
			{
				5f,
				10f,
				15f,
				20f,
				25f
			};
			Model_LevelItem_Building.armyArmor[4] = new float[]
			{
				1f,
				1f,
				1f,
				1f,
				1f
			};
			Model_LevelItem_Building.armyPower[4] = new float[]
			{
				1f,
				1f,
				1f,
				1f,
				1f
			};
			Model_LevelItem_Building.armySpeed[4] = new float[]
			{
				1f,
				1f,
				1f,
				1f,
				1f
			};
			Model_LevelItem_Building.buildingArmor[4] = new float[]
			{
				1f,
				1f,
				1f,
				1f,
				1f
			};
			Model_LevelItem_Building.buildingPower[4] = new float[]
			{
				1f,
				1f,
				1f,
				1f,
				1f
			};
			// All zeros for this slot; slot 5 is the only other slot with zero buildingSpeed.
			Model_LevelItem_Building.buildingSpeed[4] = new float[5];
			// Slot 3 is the only Strong slot, and the only one with armyPower of 2f at every step.
			Model_LevelItem_Building.armyType[3] = Model_LevelItem_Army.Type.Strong;
			Model_LevelItem_Building.ratingForAttack[3] = 2.5f;
			Model_LevelItem_Building.ratingForSupport[3] = 1f;
			Model_LevelItem_Building.ratingForProtect[3] = 1.8f;
			Model_LevelItem_Building.ratingForUpgrade[3] = 1.8f;
			Model_LevelItem_Building.ratingForCapture[3] = 2.4f;
			Model_LevelItem_Building.radiusEffect[3] = new float[5];
			Model_LevelItem_Building.initialPopulation[3] = new float[]
			{
				10f,
				20f,
				30f,
				40f,
				50f
			};
			Model_LevelItem_Building.costEffect[3] = new float[5];
			Model_LevelItem_Building.costUpgrade[3] = new float[]
			{
				5f,
				10f,
				15f,
				20f,
				25f
			};
			Model_LevelItem_Building.armyArmor[3] = new float[]
			{
				1f,
				1f,
				1f,
				1f,
				1f
			};
			Model_LevelItem_Building.armyPower[3] = new float[]
			{
				2f,
				2f,
				2f,
				2f,
				2f
			};
			Model_LevelItem_Building.armySpeed[3] = new float[]
			{
				1f,
				1f,
				1f,
				1f,
				1f
			};
			Model_LevelItem_Building.buildingArmor[3] = new float[]
			{
				1f,
				1f,
				1f,
				1f,
				1f
			};
			// buildingPower is zero in slots 0 to 4; only slot 5 holds 1f.
			Model_LevelItem_Building.buildingPower[3] = new float[5];
			Model_LevelItem_Building.buildingSpeed[3] = new float[]
			{
				1f,
				1f,
				1f,
				1f,
				1f
			};
			// Slot 1 is the only slot with buildingArmor of 2f.
			Model_LevelItem_Building.armyType[1] = Model_LevelItem_Army.Type.Normal;
			Model_LevelItem_Building.ratingForAttack[1] = 2f;
			Model_LevelItem_Building.ratingForSupport[1] = 1.8f;
			Model_LevelItem_Building.ratingForProtect[1] = 2f;
			Model_LevelItem_Building.ratingForUpgrade[1] = 1.4f;
			Model_LevelItem_Building.ratingForCapture[1] = 1.8f;
			Model_LevelItem_Building.radiusEffect[1] = new float[5];
			Model_LevelItem_Building.initialPopulation[1] = new float[]
			{
				10f,
				20f,
				30f,
				40f,
				50f
			};
			Model_LevelItem_Building.costEffect[1] = new float[5];
			Model_LevelItem_Building.costUpgrade[1] = new float[]
			{
				5f,
				10f,
				15f,
				20f,
				25f
			};
			Model_LevelItem_Building.armyArmor[1] = new float[]
			{
				1f,
				1f,
				1f,
				1f,
				1f
			};
			Model_LevelItem_Building.armyPower[1] = new float[]
			{
				1f,
				1f,
				1f,
				1f,
				1f
			};
			Model_LevelItem_Building.armySpeed[1] = new float[]
			{
				1f,
				1f,
				1f,
				1f,
				1f
			};
			Model_LevelItem_Building.buildingArmor[1] = new float[]
			{
				2f,
				2f,
				2f,
				2f,
				2f
			};
			Model_LevelItem_Building.buildingPower[1] = new float[5];
			Model_LevelItem_Building.buildingSpeed[1] = new float[]
			{
				1f,
				1f,
				1f,
				1f,
				1f
			};
			Model_LevelItem_Building.armyType[5] = Model_LevelItem_Army.Type.Normal;
			Model_LevelItem_Building.ratingForAttack[5] = 1f;
			Model_LevelItem_Building.ratingForSupport[5] = 1f;
			Model_LevelItem_Building.ratingForProtect[5] = 2.2f;
			Model_LevelItem_Building.ratingForUpgrade[5] = 2f;
			Model_LevelItem_Building.ratingForCapture[5] = 1.5f;
			Model_LevelItem_Building.radiusEffect[5] = new float[]
			{
				110f,
				120f,
				130f,
				140f,
				150f
			};
			Model_LevelItem_Building.initialPopulation[5] = new float[]
			{
				10f,
				20f,
				30f,
				40f,
				50f
			};
			// Unlike slot 4's falling costEffect, slot 5 holds 64f at all five steps.
			Model_LevelItem_Building.costEffect[5] = new float[]
			{
				64f,
				64f,
				64f,
				64f,
				64f
			};
			Model_LevelItem_Building.costUpgrade[5] = new float[]
			{
				5f,
				10f,
				15f,
				20f,
				25f
			};
			Model_LevelItem_Building.armyArmor[5] = new float[]
			{
				1f,
				1f,
				1f,
				1f,
				1f
			};
			Model_LevelItem_Building.armyPower[5] = new float[]
			{
				1f,
				1f,
				1f,
				1f,
				1f
			};
			Model_LevelItem_Building.armySpeed[5] = new float[]
			{
				1f,
				1f,
				1f,
				1f,
				1f
			};
			Model_LevelItem_Building.buildingArmor[5] = new float[]
			{
				1f,
				1f,
				1f,
				1f,
				1f
			};
			Model_LevelItem_Building.buildingPower[5] = new float[]
			{
				1f,
				1f,
				1f,
				1f,
				1f
			};
			Model_LevelItem_Building.buildingSpeed[5] = new float[5];
			// Slot 2 is the only Runner slot, and the only one with armySpeed of 2f.
			Model_LevelItem_Building.armyType[2] = Model_LevelItem_Army.Type.Runner;
			Model_LevelItem_Building.ratingForAttack[2] = 2.5f;
			Model_LevelItem_Building.ratingForSupport[2] = 2f;
			Model_LevelItem_Building.ratingForProtect[2] = 1.6f;
			Model_LevelItem_Building.ratingForUpgrade[2] = 1.6f;
			Model_LevelItem_Building.ratingForCapture[2] = 2.2f;
			Model_LevelItem_Building.radiusEffect[2] = new float[5];
			Model_LevelItem_Building.initialPopulation[2] = new float[]
			{
				10f,
				20f,
				30f,
				40f,
				50f
			};
			Model_LevelItem_Building.costEffect[2] = new float[5];
			Model_LevelItem_Building.costUpgrade[2] = new float[]
			{
				5f,
				10f,
				15f,
				20f,
				25f
			};
			Model_LevelItem_Building.armyArmor[2] = new float[]
			{
				1f,
				1f,
				1f,
				1f,
				1f
			};
			Model_LevelItem_Building.armyPower[2] = new float[]
			{
				1f,
				1f,
				1f,
				1f,
				1f
			};
			Model_LevelItem_Building.armySpeed[2] = new float[]
			{
				2f,
				2f,
				2f,
				2f,
				2f
			};
			Model_LevelItem_Building.buildingArmor[2] = new float[]
			{
				1f,
				1f,
				1f,
				1f,
				1f
			};
			Model_LevelItem_Building.buildingPower[2] = new float[5];
			Model_LevelItem_Building.buildingSpeed[2] = new float[]
			{
				1f,
				1f,
				1f,
				1f,
				1f
			};
			// Slot 0 has the lowest protect, upgrade and capture ratings, each 1f.
			Model_LevelItem_Building.armyType[0] = Model_LevelItem_Army.Type.Normal;
			Model_LevelItem_Building.ratingForAttack[0] = 2f;
			Model_LevelItem_Building.ratingForSupport[0] = 1.6f;
			Model_LevelItem_Building.ratingForProtect[0] = 1f;
			Model_LevelItem_Building.ratingForUpgrade[0] = 1f;
			Model_LevelItem_Building.ratingForCapture[0] = 1f;
			Model_LevelItem_Building.radiusEffect[0] = new float[5];
			Model_LevelItem_Building.initialPopulation[0] = new float[]
			{
				10f,
				20f,
				30f,
				40f,
				50f
			};
			Model_LevelItem_Building.costEffect[0] = new float[5];
			Model_LevelItem_Building.costUpgrade[0] = new float[]
			{
				5f,
				10f,
				15f,
				20f,
				25f
			};
			Model_LevelItem_Building.armyArmor[0] = new float[]
			{
				1f,
				1f,
				1f,
				1f,
				1f
			};
			Model_LevelItem_Building.armyPower[0] = new float[]
			{
				1f,
				1f,
				1f,
				1f,
				1f
			};
			Model_LevelItem_Building.armySpeed[0] = new float[]
			{
				1f,
				1f,
				1f,
				1f,
				1f
			};
			Model_LevelItem_Building.buildingArmor[0] = new float[]
			{
				1f,
				1f,
				1f,
				1f,
				1f
			};
			Model_LevelItem_Building.buildingPower[0] = new float[5];
			Model_LevelItem_Building.buildingSpeed[0] = new float[]
			{
				1f,
				1f,
				1f,
				1f,
				1f
			};
		}
		
		/// <summary>
		/// Returns the same object as instance. The first call builds the tables, and extra calls
		/// do nothing more.
		/// </summary>
		public static ModelHost_Buildings Instantiate()
		{
			return ModelHost_Buildings.instance;
		}
		
		/// <summary>
		/// The first read runs the constructor, which fills all tables, and logs once. Later reads
		/// return the stored object without touching the tables.
		/// </summary>
		public static ModelHost_Buildings instance
		{
			get
			{
				if (ModelHost_Buildings._instance == null)
				{
					ModelHost_Buildings._instance = new ModelHost_Buildings();
					
					ShadowDebug.Log("ModelHost_Buildings::instance was created");
				}
				return ModelHost_Buildings._instance;
			}
		}
	}
}

using MiroLor;
namespace LorvoTix.BattleTime.Gameplay{
	/// <summary>
	/// The balance tables that ModelHost_Buildings fills, indexed [building type][level - 1]; the
	/// battle's buildings (MiroLor.LevelVO_Building) derive from here and read them.
	/// </summary>
	public class Model_LevelItem_Building : VOLevel{
		public static Model_LevelItem_Army.Type[] armyType;
		public static float[] ratingForAttack, ratingForSupport, ratingForProtect, ratingForUpgrade, ratingForCapture;
		public static float[][] costEffect, radiusEffect, initialPopulation, costUpgrade;
		public static float[][] armyArmor, armyPower, armySpeed, buildingArmor, buildingPower, buildingSpeed;
	}
}

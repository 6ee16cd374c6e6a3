using MiroLor;
namespace LorvoTix.BattleTime.Gameplay{
	/// <summary>
	/// The PixelArt names of the one battle (MiroLor.Model_Level); Model_Level.instance is this
	/// same object.
	/// </summary>
	public class Model_LevelHost : Model_Level{
		private static Model_LevelHost _instance;

		public static Model_LevelHost instance{get{return _instance ?? (_instance = new Model_LevelHost());}}
		public static Model_LevelHost Instantiate(){return instance;}

		public ModelItem_Mission.Difficulty currDifficulty{get{return difficulty;} set{difficulty = value;}}

		public void CheatWonBattle(){End(true);}
		public void CheatLostBattle(){End(false);}
	}
}

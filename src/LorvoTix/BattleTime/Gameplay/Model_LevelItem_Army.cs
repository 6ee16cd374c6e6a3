using MiroLor;
namespace LorvoTix.BattleTime.Gameplay{
	/// <summary>
	/// The PixelArt name of an army; the battle's armies are MiroLor.LevelVO_Army.
	/// </summary>
	public class Model_LevelItem_Army : VOLevel{
		public enum Type{Normal, Strong, Runner}
	}
}

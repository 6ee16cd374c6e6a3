using UnityEngine;
namespace LorvoTix.BattleTime.Gameplay{
	/// <summary>
	/// Anything the object layers draw: its sprite (null: not drawn), layer, map position and tint.
	/// </summary>
	public class Model_LevelItem{
		public UISpriteData sprite;
		public int layer = 1;
		public Vector2 position;
		public Color32 color = new Color32(255, 255, 255, 255);

		public virtual void Update(){}
	}
}

/*
 * Holds the references a level screen needs: an item prefab, a root widget and two building
 * particle effects.
 */
using MiroLor;
using UnityEngine;

namespace MiroLor.Blitz.Game
{
	public class ViewLayout_LevelUI : View_Layout<ViewLayout_LevelUI>
	{
		public GameObject itemPrefab;
		public UIWidget root;
		public ParticleSystem fxBuildingSelect;
		public ParticleSystem fxBuildingRadius;
	}
}

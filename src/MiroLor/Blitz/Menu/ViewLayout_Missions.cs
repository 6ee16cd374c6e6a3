/*
 * Adds a UIGrid and the item prefab for its rows to View_Layout's panels.
 */
using UnityEngine;

namespace MiroLor.Blitz.Menu {
	public class ViewLayout_Missions : View_Layout<ViewLayout_Missions> {

		public GameObject itemPrefab;
		public UIGrid grid;

	}
}

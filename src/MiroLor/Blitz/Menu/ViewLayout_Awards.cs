/*
 * Adds an item prefab and a UIGrid to View_Layout's main and help panels.
 */
using UnityEngine;

namespace MiroLor.Blitz.Menu {
	public class ViewLayout_Awards : View_Layout<ViewLayout_Awards> {

		public GameObject itemPrefab;
		public UIGrid grid;

	}
}

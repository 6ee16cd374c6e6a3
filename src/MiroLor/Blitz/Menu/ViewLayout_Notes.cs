/*
 * Adds an item prefab and a UIGrid to hold its copies to View_Layout's panels.
 */
using UnityEngine;

namespace MiroLor.Blitz.Menu {
	public class ViewLayout_Notes : View_Layout<ViewLayout_Notes> {

		public GameObject itemPrefab;
		public UIGrid grid;

	}
}

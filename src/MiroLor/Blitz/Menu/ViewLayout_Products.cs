/*
 * MediatorLayout_Products fills the grid with copies of itemPrefab, one for each product not yet
 * bought.
 */
using UnityEngine;

namespace MiroLor.Blitz.Menu {
	public class ViewLayout_Products : View_Layout<ViewLayout_Products> {

		public GameObject itemPrefab;
		public UIGrid grid;

	}
}

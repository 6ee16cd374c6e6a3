/*
 * Exposes the prefab and grid that the mediator fills, and turns the grid's centering callback
 * into a signal carrying the centered hero stat item.
 */
using UnityEngine;

namespace MiroLor.Blitz.Menu {
	public class ViewLayout_Stats : View_Layout<ViewLayout_Stats> {

		public GameObject itemPrefab;
		public UIGrid grid;

		public Signal<Item_HeroStat> centerGrid = new Signal<Item_HeroStat>();

		public override void Init() {
			base.Init();

			if(grid) {
				UICenterOnChild centerComp = grid.GetComponent<UICenterOnChild>();
				if(centerComp) {
					centerComp.onCenter = OnCenterGrid;
				}
			}
		}

		void OnCenterGrid(GameObject centeredObject) {
			// Skips dispatch when centering reports no object.
			if(centeredObject) {
				centerGrid.Dispatch(centeredObject.GetComponent<Item_HeroStat>());
			}
		}

	}
}

/*
 * Fills a grid with one Item_Award per award in Common.Awards when registered, frees them on
 * removal, and shows its panel only while the Awards layout is current.
 */
using UnityEngine;

namespace MiroLor.Blitz.Menu {
	public class MediatorLayout_Awards : Mediator_Layout<ViewLayout_Awards> {

		protected override void OnRegister(){
			base.OnRegister();

			InitGrid();

			Common.SwitchLayout.Listener += SwitchLayout;
		}

		protected override void OnRemove(){
			base.OnRemove();

			FreeGrid();

			Common.SwitchLayout.Listener -= SwitchLayout;
		}

		void InitGrid() {
			if(view.grid && view.itemPrefab) {
				ShadowTools.DestroyAllChildren(view.grid.gameObject);

				foreach(var award in Common.Awards.collection) {
					NGUITools.AddChild(view.grid.gameObject, view.itemPrefab).GetComponent<Item_Award>().Init(award);
				}

				// Arranges the grid's new children once, after all are added.
				view.grid.Reposition();
			}
		}

		void FreeGrid() {
			if(view.grid) {
				// The true argument includes inactive items, so items of a hidden grid are freed
				// as well.
				foreach(var item in view.grid.GetComponentsInChildren<Item_Award>(true)) {
					item.Free();
				}
			}
		}

		void SwitchLayout(Layout_Name layout) {
			switch(layout) {
				case Layout_Name.Awards:
					view.ShowPanelMain();
					break;
				default:
					view.HidePanelMain();
					break;
			}
		}

	}
}

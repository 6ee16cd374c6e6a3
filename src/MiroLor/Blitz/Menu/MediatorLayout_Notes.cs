/*
 * Builds the note grid when registered and frees its items when removed, showing the panel only on
 * the Notes layout.
 */
using UnityEngine;

namespace MiroLor.Blitz.Menu {
	/// <summary>
	/// The notes meant for the menu (Common.Notes.collectionMenu), one Item_Note each.
	/// </summary>
	public class MediatorLayout_Notes : Mediator_Layout<ViewLayout_Notes> {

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

				foreach(var note in Common.Notes.collectionMenu) {
					// Item_Note comes from the BattleTime namespace, so the prefab must carry that
					// component or the Init call throws.
					NGUITools.AddChild(view.grid.gameObject, view.itemPrefab).GetComponent<BattleTime.Item_Note>().Init(note);
				}

				view.grid.Reposition();
			}
		}

		void FreeGrid() {
			if(view.grid) {
				// Includes inactive children, matching the items added in InitGrid even when the
				// grid is hidden.
				foreach(var item in view.grid.GetComponentsInChildren<BattleTime.Item_Note>(true)) {
					item.Free();
				}
			}
		}

		void SwitchLayout(Layout_Name layout) {
			switch(layout) {
				case Layout_Name.Notes:
					view.ShowPanelMain();
					break;
				default:
					view.HidePanelMain();
					break;
			}
		}

	}
}

/*
 * Builds one stat item per hero into the view's grid on registration and frees those items on
 * removal, while showing or hiding the main panel as the active layout changes. The layout-switch
 * listener is added in OnRegister and removed in OnRemove as a pair.
 */
using UnityEngine;

using MiroLor;

namespace MiroLor.Blitz.Menu {
	public class MediatorLayout_Stats : Mediator_Layout<ViewLayout_Stats> {

		Item_Skill[] _skills;

		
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
			var heroes = Common.Heroes.collection;
			if(view.grid && view.itemPrefab) {
				// Clearing old children first keeps a repeated registration from stacking
				// duplicate items.
				ShadowTools.DestroyAllChildren(view.grid.gameObject);

				foreach(var h in heroes) {
					Item_HeroStat heroStat = NGUITools.AddChild(view.grid.gameObject, view.itemPrefab).GetComponent<Item_HeroStat>();
					heroStat.Init(h);
				}

				view.grid.Reposition();
			}
		}

		void FreeGrid() {
			if(view.grid) {
				// Passing true also reaches inactive items, so hidden entries are freed too.
				var heroes = view.grid.GetComponentsInChildren<Item_HeroStat>(true);
				foreach(var h in heroes) {
					h.Free();
				}
			}
		}

		void SwitchLayout(Layout_Name layout) {
			switch(layout) {
				case Layout_Name.Stats:
					view.ShowPanelMain();
					break;
				default:
					view.HidePanelMain();
					break;
			}
		}

	}
}

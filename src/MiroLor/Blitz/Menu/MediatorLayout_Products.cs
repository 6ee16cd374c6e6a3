using UnityEngine;
using LorvoTix.BattleTime.Campaign;

namespace MiroLor.Blitz.Menu {
	/// <summary>
	/// The store's products not bought yet; a buy goes to the store when it can be made.
	/// </summary>
	public class MediatorLayout_Products : Mediator_Layout<ViewLayout_Products> {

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

				foreach(var product in Common.Products.collection) {
					if(product.purchased) continue;
					var item = NGUITools.AddChild(view.grid.gameObject, view.itemPrefab).GetComponent<Item_Product>();
					item.Init(product);
					item.onClickButtonBuy += OnClickButtonBuy;
				}

				view.grid.Reposition();
			}
		}

		void FreeGrid() {
			if(view.grid) {
				foreach(var item in view.grid.GetComponentsInChildren<Item_Product>(true)) {
					item.Free();
					item.onClickButtonBuy -= OnClickButtonBuy;
				}
			}
		}

		void OnClickButtonBuy(ModelItem_Product product) {
			// Without the network, the backend or a ready store the click does nothing.
			if(Common.internetPossiblyAvailable && GameSparks.Core.GS.Available && Common.Store.isInitialized) {
				Common.Store.Buy(product);
			}
		}

		void SwitchLayout(Layout_Name layout) {
			switch(layout) {
				case Layout_Name.Products:
					view.ShowPanelMain();
					break;
				default:
					view.HidePanelMain();
					break;
			}
		}

	}
}

/*
 * Wires the seven menu bar buttons to layout dispatches and mirrors the coin and star balances
 * into the view on each wallet change, undoing both on removal.
 */
using UnityEngine;

namespace MiroLor.Blitz.Menu {
	public class MediatorLayout_Controls : Mediator_Layout<ViewLayout_Controls> {

		protected override void OnRegister(){
			base.OnRegister();

			SetDelegate(view.buttonMissions, "OnClickButtonMissions");
			SetDelegate(view.buttonStats, "OnClickButtonStats");
			SetDelegate(view.buttonAwards, "OnClickButtonAwards");
			SetDelegate(view.buttonNotes, "OnClickButtonNotes");
			SetDelegate(view.buttonProducts, "OnClickButtonProducts");
			SetDelegate(view.buttonAccount, "OnClickButtonAccount");
			SetDelegate(view.buttonOptions, "OnClickButtonOptions");

			Common.Wallet.onChange += OnChangeWallet;
			// Called once directly so the bar shows the balance before any wallet change.
			OnChangeWallet();

			// The bar stands over every menu screen.
			view.ShowPanelMain();
		}

		protected override void OnRemove(){
			base.OnRemove();

			// Each button registered above is released here; the two lists must stay in step when
			// a button is added.
			DelDelegate(view.buttonMissions);
			DelDelegate(view.buttonStats);
			DelDelegate(view.buttonAwards);
			DelDelegate(view.buttonNotes);
			DelDelegate(view.buttonProducts);
			DelDelegate(view.buttonAccount);
			DelDelegate(view.buttonOptions);

			Common.Wallet.onChange -= OnChangeWallet;
		}

		void OnChangeWallet() {
			view.coins = Common.Wallet.sidCashCoins.value;
			view.stars = Common.Wallet.sidCashStars.value;
		}

		/// <summary>
		/// Each button only dispatches a layout; the screen's own mediator shows its panel and the
		/// others hide theirs.
		/// </summary>
		void OnClickButtonMissions() { Common.SwitchLayout.Dispatch(Layout_Name.Missions); }
		void OnClickButtonStats() { Common.SwitchLayout.Dispatch(Layout_Name.Stats); }
		void OnClickButtonAwards() { Common.SwitchLayout.Dispatch(Layout_Name.Awards); }
		void OnClickButtonNotes() { Common.SwitchLayout.Dispatch(Layout_Name.Notes); }
		void OnClickButtonProducts() { Common.SwitchLayout.Dispatch(Layout_Name.Products); }
		void OnClickButtonAccount() { Common.SwitchLayout.Dispatch(Layout_Name.Account); }
		void OnClickButtonOptions() { Common.SwitchLayout.Dispatch(Layout_Name.Options); }

	}
}

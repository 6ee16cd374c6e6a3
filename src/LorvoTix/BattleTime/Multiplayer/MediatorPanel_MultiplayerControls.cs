/*
 * Runs the multiplayer controls panel. OnPrep wires its buttons and subscribes to layout, option,
 * wallet and network events, and OnFree removes each of those hooks, so every subscription added
 * in one must be mirrored in the other. Buttons open other layouts through Command_SwitchLayout or
 * load the Campaign scene. The wallet, volume and network handlers keep the view in step with the
 * shared models.
 */
using LorvoTix.Shadow;
using MiroLor.BattleTime;
using LorvoTix.BattleTime.Campaign;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace LorvoTix.BattleTime.Multiplayer
{
	public class MediatorPanel_MultiplayerControls : Mediator_Panel<ViewPanel_MultiplayerControls>
	{		
		private AsyncOperation operation;
		
		private Layout_Name _currLayout = Layout_Name.Multiplayer_FindPlayers;		// Сделано так, что бы при каждом новом входе это значение сбрасывалось на инициализационное.
		
		public MediatorPanel_MultiplayerControls(){}
		
		protected override void OnPrep()
		{
			base.OnPrep();
			
			// Handlers are named here by string, so a renamed method must be renamed here as well.
			SetDelegate(view.buttonBackToCampaign, "OnClickButtonBackToCampaign");
			SetDelegate(view.buttonInfo, "OnClickButtonInfo");
			SetDelegate(view.buttonShopOn, "OnClickButtonShopOn");
			SetDelegate(view.buttonShopOff, "OnClickButtonShopOff");
			SetDelegate(view.buttonOptions, "OnClickButtonOptions");
			SetDelegate(view.buttonFight, "OnClickButtonFight");

			Command<Command_SwitchLayout>.instance.onSwitchLayout += OnSwitchLayout;
			ModelHost_Options.instance.soundVolume.onChange += OnChangeOptionsSoundVolume;
			ModelHost_Options.instance.musicVolume.onChange += OnChangeOptionsMusicVolume;
			// Debit and credit events for a currency share one handler, which rereads the balance
			// rather than using the event value.
			Model_Wallet.instance.sidDebitCoins.onChange  += OnChangeWalletCashCoins;
			Model_Wallet.instance.sidCreditCoins.onChange += OnChangeWalletCashCoins;
			Model_Wallet.instance.sidDebitStars.onChange  += OnChangeWalletCashStars;
			Model_Wallet.instance.sidCreditStars.onChange += OnChangeWalletCashStars;

			Signaller<Signaller_NetworkChange, bool>.instance.AddListener(OnChangeInternetStatus);

			// Copies the current balances now, so the labels are right before any wallet event
			// fires.
			view.itemWalletCurrencyCoins.cash = Model_Wallet.instance.CashCoins;
			view.itemWalletCurrencyStars.cash = Model_Wallet.instance.CashStars;

			// Overwrites audioSourceMusic with the AudioSource on this mediator's own object.
			// OnChangeOptionsMusicVolume uses it, so it must be set before a music volume change
			// arrives.
			view.audioSourceMusic = GetComponent<AudioSource>();

			// Applies the current network state once, so the shop buttons match it before any
			// change signal.
			OnChangeInternetStatus(ContextView_Common.internetPossiblyAvailable);
			
		}
		
		protected override void OnFree()
		{
			base.OnFree();

			DelDelegate(view.buttonBackToCampaign);
			DelDelegate(view.buttonInfo);
			DelDelegate(view.buttonShopOn);
			DelDelegate(view.buttonShopOff);
			DelDelegate(view.buttonOptions);
			DelDelegate(view.buttonFight);
			
			Command<Command_SwitchLayout>.instance.onSwitchLayout -= OnSwitchLayout;
			ModelHost_Options.instance.soundVolume.onChange -= OnChangeOptionsSoundVolume;
			ModelHost_Options.instance.musicVolume.onChange -= OnChangeOptionsMusicVolume;
			Model_Wallet.instance.sidDebitCoins.onChange  -= OnChangeWalletCashCoins;
			Model_Wallet.instance.sidCreditCoins.onChange -= OnChangeWalletCashCoins;
			Model_Wallet.instance.sidDebitStars.onChange  -= OnChangeWalletCashStars;
			Model_Wallet.instance.sidCreditStars.onChange -= OnChangeWalletCashStars;
			Signaller<Signaller_NetworkChange, bool>.instance.RemoveListener(OnChangeInternetStatus);
		}

		/// <summary>
		/// Exactly one shop button is active. Online shows buttonShopOn; offline shows
		/// buttonShopOff and also disables it, so it cannot be clicked.
		/// </summary>
		private void OnChangeInternetStatus(bool online)
		{
			if (online)
			{
				NGUITools.SetActiveSelf(view.buttonShopOn.gameObject, true);
				NGUITools.SetActiveSelf(view.buttonShopOff.gameObject, false);
			}
			else
			{
				NGUITools.SetActiveSelf(view.buttonShopOn.gameObject, false);
				NGUITools.SetActiveSelf(view.buttonShopOff.gameObject, true);
				view.buttonShopOff.isEnabled = false;
			}
		}

		private void OnChangeOptionsSoundVolume (float value)
		{
			// AudioListener.volume scales every sound the listener hears, music included. For
			// example, 0.5 here with a music source at 0.8 gives music at 0.4 overall.
			AudioListener.volume = value;
		}
		
		private void OnChangeOptionsMusicVolume (float value)
		{
			view.audioSourceMusic.volume = value;
		}

		private void OnChangeWalletCashCoins (int value)
		{
			view.itemWalletCurrencyCoins.cash = Model_Wallet.instance.CashCoins;
		}
		
		private void OnChangeWalletCashStars (int value)
		{
			view.itemWalletCurrencyStars.cash = Model_Wallet.instance.CashStars;
		}
		
		/// <summary>
		/// Records every layout switch but reacts only to Multiplayer_Navigator, by showing the
		/// view. Other layouts do not hide it.
		/// </summary>
		private void OnSwitchLayout (Layout_Name layout) 
		{
			if (_currLayout != layout)
			{
				_currLayout = layout;
			}
			
			if (layout != Layout_Name.Multiplayer_Navigator)
			{
				return;
			}

			view.Show();
		}

		protected void Update () 
		{
		}
		
		private void OnClickButtonBackToCampaign()
		{

			// Starts an async scene load; the AsyncOperation is kept in operation while the
			// coroutine waits on it.
			StartCoroutine(LoadSceneAsync("Campaign"));
		}

		private void OnClickButtonInfo ()
		{
			Command<Command_SwitchLayout>.instance.Show(Layout_Name.Common_Notes);
		}
		
		private void OnClickButtonShopOn ()
		{
			Command<Command_SwitchLayout>.instance.Show(Layout_Name.Campaign_Products);
		}

		private void OnClickButtonShopOff ()
		{}

		private void OnClickButtonOptions ()
		{
			Command<Command_SwitchLayout>.instance.Show(Layout_Name.Common_Options);
		}

		private void OnClickButtonFight ()
		{
			Command<Command_SwitchLayout>.instance.Show(Layout_Name.Multiplayer_SelectBattle);
		}

		private System.Collections.IEnumerator LoadSceneAsync (string levelName)
		{
			operation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(levelName);
			yield return operation;
		}
		
	}
}

/*
 * Holds the controls panel's widgets, which MediatorPanel_MultiplayerControls binds. The mediator
 * replaces audioSourceMusic at runtime with the AudioSource on its own object.
 */
using UnityEngine;
using LorvoTix.Shadow;
using MiroLor.BattleTime;

namespace LorvoTix.BattleTime.Multiplayer 
{
	public class ViewPanel_MultiplayerControls : View_Panel<ViewPanel_MultiplayerControls> 
	{
		public AudioSource audioSourceMusic;
		public Item_WalletCurrency itemWalletCurrencyCoins;
		public Item_WalletCurrency itemWalletCurrencyStars;
		public GameObject listenerPanelHero;
		public UIButton buttonBackToCampaign;
		public UIButton buttonInfo;
		public UIButton buttonShopOn;
		public UIButton buttonShopOff;
		public UIButton buttonOptions;
		public UIButton buttonProfile;
		public UIButton buttonFight;
	}
}

/*
 * Multiplayer menu panel exposing wallet items, a hero listener object and navigation buttons;
 * binding runs the base bind, then caches its own AudioSource.
 */
using UnityEngine;
using MiroLor.BattleTime;

namespace MiroLor.BlitzFramework
{
	public class ViewPanel_MultiplayerControls : View_Panel<ViewPanel_MultiplayerControls>
	{
		/// <summary>
		/// Hidden from the Inspector because OnBind assigns it from this GameObject.
		/// </summary>
		[HideInInspector]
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

		#region Life_Cycle

		public override void OnBind ()
		{
			base.OnBind ();
			
			audioSourceMusic = GetComponent<AudioSource> ();
		}

		#endregion
	}
}

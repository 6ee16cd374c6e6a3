using MiroLor.BattleTime;
using UnityEngine;

namespace LorvoTix.BattleTime.Campaign
{
	/// <summary>
	/// The campaign's top bar: wallet, mission info, layout buttons, ad and sign-in service
	/// buttons with their badges, and the two leaderboard lists (each a UIGrid) with their row
	/// prefabs.
	/// </summary>
	public class ViewPanel_Navigator : View_Panel<ViewPanel_Navigator>
	{
		[HideInInspector]
		public AudioSource audioSourceMusic;
		public Item_MissionInfo itemMissionInfo;
		public Item_WalletCurrency itemWalletCurrencyCoins;
		public Item_WalletCurrency itemWalletCurrencyStars;

		public UIButton buttonInfo;
		public UIButton buttonExit;
		public UIButton buttonMap;
		public UIButton buttonPlay;
		public UIButton buttonHeroes;
		public UIButton buttonAwards;
		public UIButton buttonOptions;
		public UIButton buttonProfile;
		public UIButton buttonAuthors;
		public UIButton buttonMultiplayer;
		public UIButton buttonLeaderboardCampaignRank;
		public UIButton buttonLeaderboardMissionRank;

		public Widget_Button buttonShop;
		public Widget_Button buttonBannerAd;
		public Widget_Button buttonInterstitialAd;
		public Widget_Button buttonRewardedVideoAd;
		public Widget_Button buttonOfferwallAd;
		public Widget_Button buttonMessages;
		public Widget_Button buttonChallenges;
		public Widget_Button buttonFriends;
		public Widget_Button buttonFacebook;
		public Widget_Button buttonGameCenter;
		public Widget_Button buttonGooglePlayGames;
		public Widget_Button buttonKongregate;
		public Widget_Button buttonAmazonGameCircle;
		public Widget_Button buttonTwitter;

		public GameObject itemLeaderMissionRankList;
		public GameObject itemLeaderMissionRankPrefab;
		public GameObject itemLeaderCampaignRankList;
		public GameObject itemLeaderCampaignRankPrefab;

		/// <summary>
		/// The bar is always on screen: shown as it is bound, before the mediator picks its buttons.
		/// </summary>
		public override void OnBind()
		{
			base.OnBind();
			Show();
		}
	}
}

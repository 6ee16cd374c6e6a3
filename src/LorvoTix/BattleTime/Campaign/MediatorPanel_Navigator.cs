/*
 * Drives the campaign navigator panel. It binds the panel's buttons to handlers, subscribes to
 * option, wallet, mission and online-service events, and fills the view with current values.
 * OnPrep subscribes and seeds the view, OnInit loads the mission text and the campaign
 * leaderboard, and OnFree removes exactly the subscriptions and bindings OnPrep made, so the two
 * lists must stay in step. Leaderboard requests are raised from init, authentication, incoming
 * messages and mission changes, and each result rebuilds a grid of rows. Dialogs go through the
 * shared ModelHost_Dialogs singleton, and Update polls service state every frame to keep button
 * enabled and warning flags current.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using LorvoTix.Shadow;
using MiroLor.BattleTime;

namespace LorvoTix.BattleTime.Campaign
{
	/// <summary>
	/// The generic base supplies the typed `view` field, the OnPrep/OnInit/OnFree hooks and
	/// SetDelegate/DelDelegate, which this class uses to bind button clicks to its private
	/// handlers.
	/// </summary>
	public class MediatorPanel_Navigator : Mediator_Panel<ViewPanel_Navigator>
	{
		#region Unity lifecycle
		/// <summary>
		/// Every += made here has a matching -= in OnFree, and every SetDelegate has a matching
		/// DelDelegate; adding a subscription on one side without the other leaves a handler
		/// attached to long-lived singletons after this panel is freed.
		/// </summary>
		protected override void OnPrep()
		{
			base.OnPrep();
			
			// Net result of this block: banner, interstitial, exit, Game Center, Twitter,
			// Kongregate and Amazon GameCircle buttons are hidden, while rewarded video,
			// offerwall, shop, Google Play Games and Facebook buttons are shown.
			NGUITools.SetActiveSelf(view.buttonBannerAd.gameObject, false);
			NGUITools.SetActiveSelf(view.buttonInterstitialAd.gameObject, false);
			NGUITools.SetActiveSelf(view.buttonRewardedVideoAd.gameObject, false);
			NGUITools.SetActiveSelf(view.buttonOfferwallAd.gameObject, false);
			NGUITools.SetActiveSelf(view.buttonRewardedVideoAd.gameObject, true);
			NGUITools.SetActiveSelf(view.buttonOfferwallAd.gameObject, true);
			NGUITools.SetActiveSelf(view.buttonShop.gameObject, true);
			NGUITools.SetActiveSelf(view.buttonExit.gameObject, false);
			NGUITools.SetActiveSelf(view.buttonGooglePlayGames.gameObject, true);
			NGUITools.SetActiveSelf(view.buttonGameCenter.gameObject, false);
			NGUITools.SetActiveSelf(view.buttonTwitter.gameObject, false);
			NGUITools.SetActiveSelf(view.buttonFacebook.gameObject, true);
			NGUITools.SetActiveSelf(view.buttonKongregate.gameObject, false);
			NGUITools.SetActiveSelf(view.buttonAmazonGameCircle.gameObject, false);
			
			// The multiplayer button is hidden here even though its click handler is still bound
			// below.
			view.buttonMultiplayer.gameObject.SetActive(false);

			//Assign delegates
			Command<Command_SwitchLayout>.instance.onSwitchLayout += OnSwitchLayout;
			
			// Volume changes push straight into the audio objects, so sliders elsewhere take
			// effect on this panel at once.
			ModelHost_Options.instance.soundVolume.onChange += OnChangeOptionsSoundVolume;
			ModelHost_Options.instance.musicVolume.onChange += OnChangeOptionsMusicVolume;
			
			// Debit and credit events for the same currency share one handler, which ignores the
			// event value and rereads the wallet total.
			Model_Wallet.instance.sidDebitCoins.onChange += OnChangeWalletCashCoins;
			Model_Wallet.instance.sidCreditCoins.onChange += OnChangeWalletCashCoins;
			Model_Wallet.instance.sidDebitStars.onChange += OnChangeWalletCashStars;
			Model_Wallet.instance.sidCreditStars.onChange += OnChangeWalletCashStars;
			
			ModelHost_Missions.instance.onChangeCurrentMission += OnChangeCurrentMission;
			
			// Online-service events refresh leaderboards and the badge counts on the messages,
			// challenges and friends buttons.
			IService_GameSparks.instance.onAuthenticated += OnAuthenticated;
			IService_GameSparks.instance.onReceivedMessage += OnReceivedMessage;
			IService_GameSparks.instance.onChangedMessageList += OnChangedMessageList;
			IService_GameSparks.instance.onChangedChallengeList += OnChangedChallengeList;
			IService_GameSparks.instance.onChangedFriendList += OnChangedFriendList;
			IService_IronSource.instance.onRewarded += OnRewardedVideoAd;
			
			// Handlers are bound by method-name string, and the compiler does not check these
			// strings, so renaming a handler method also needs the matching string here changed.
			SetDelegate(view.buttonInfo, "OnClickButtonInfo");
			SetDelegate(view.buttonExit, "OnClickButtonExit");
			SetDelegate(view.buttonMap, "OnClickButtonMap");
			SetDelegate(view.buttonPlay, "OnClickButtonPlay");
			SetDelegate(view.buttonHeroes, "OnClickButtonHeroes");
			SetDelegate(view.buttonAwards, "OnClickButtonAwards");
			SetDelegate(view.buttonOptions, "OnClickButtonOptions");
			SetDelegate(view.buttonProfile, "OnClickButtonProfile");
			SetDelegate(view.buttonAuthors, "OnClickButtonAuthors");
			SetDelegate(view.buttonMultiplayer, "OnClickButtonMultiplayer");
			SetDelegate(view.buttonShop.button, "OnClickButtonShop");
			SetDelegate(view.buttonBannerAd.button, "OnClickButtonBannerAd");
			SetDelegate(view.buttonInterstitialAd.button, "OnClickButtonInterstitialAd");
			SetDelegate(view.buttonRewardedVideoAd.button, "OnClickButtonRewardedVideoAd");
			SetDelegate(view.buttonOfferwallAd.button, "OnClickButtonOfferwallAd");
			SetDelegate(view.buttonMessages.button, "OnClickButtonMessages");
			SetDelegate(view.buttonChallenges.button, "OnClickButtonChallenges");
			SetDelegate(view.buttonFriends.button, "OnClickButtonFriends");
			SetDelegate(view.buttonFacebook.button, "OnClickButtonFacebook");
			SetDelegate(view.buttonGameCenter.button, "OnClickButtonGameCenter");
			SetDelegate(view.buttonGooglePlayGames.button, "OnClickButtonGooglePlayGames");
			SetDelegate(view.buttonKongregate.button, "OnClickButtonKongregate");
			SetDelegate(view.buttonAmazonGameCircle.button, "OnClickButtonAmazonGameCircle");
			SetDelegate(view.buttonLeaderboardCampaignRank, "OnClickButtonLeaderboardCampaignRank");
			SetDelegate(view.buttonLeaderboardMissionRank, "OnClickButtonLeaderboardMissionRank");
			
			// The music AudioSource is looked up on this same GameObject; if there is none, music
			// volume changes are skipped here and in OnChangeOptionsMusicVolume.
			view.audioSourceMusic = GetComponent<AudioSource>();
			if (view.audioSourceMusic)
			{
				// With ignoreListenerVolume set, the music is not scaled by AudioListener.volume,
				// which carries the sound-effects setting below; for example, with sound at 0.2
				// and music at 0.8, music plays at 0.8 rather than 0.16.
				view.audioSourceMusic.ignoreListenerVolume = true;
				view.audioSourceMusic.volume = ModelHost_Options.instance.musicVolume.value;
			}
			
			// Badges are seeded from the current counts so they are correct before any list-change
			// event arrives.
			view.buttonMessages.warningNum = IService_GameSparks.instance.messageListCount;
			view.buttonChallenges.warningNum = IService_GameSparks.instance.challengeListCount;
			view.buttonFriends.warningNum = IService_GameSparks.instance.friendListCount;
			
			AudioListener.volume = ModelHost_Options.instance.soundVolume.value;
			
			// Wallet displays are seeded the same way, since the change handlers run only when a
			// debit or credit event fires.
			view.itemWalletCurrencyCoins.cash = Model_Wallet.instance.CashCoins;
			view.itemWalletCurrencyStars.cash = Model_Wallet.instance.CashStars;
		}
		
		/// <summary>
		/// Calling OnChangeCurrentMission directly reuses the event path to write the mission text
		/// and request the mission leaderboard for the mission current at init.
		/// </summary>
		protected override void OnInit()
		{
			base.OnInit();
			OnChangeCurrentMission(ModelHost_Missions.instance.currentMission);
			// The campaign leaderboard is requested with an empty second argument, while mission
			// requests pass the mission number as a string.
			IService_GameSparks.instance.LeaderboardsAroundMe("Player_CampaignScore", string.Empty, OnSuccessedCampaignRank, OnFailedCampaignRank);
		}
		
		/// <summary>
		/// Mirrors OnPrep in the same grouping; each -= must name the same handler that was added,
		/// or the delegate stays attached.
		/// </summary>
		protected override void OnFree()
		{
			base.OnFree();

			Command<Command_SwitchLayout>.instance.onSwitchLayout -= OnSwitchLayout;
			
			ModelHost_Options.instance.soundVolume.onChange -= OnChangeOptionsSoundVolume;
			ModelHost_Options.instance.musicVolume.onChange -= OnChangeOptionsMusicVolume;
			
			Model_Wallet.instance.sidDebitCoins.onChange -= OnChangeWalletCashCoins;
			Model_Wallet.instance.sidCreditCoins.onChange -= OnChangeWalletCashCoins;
			Model_Wallet.instance.sidDebitStars.onChange -= OnChangeWalletCashStars;
			Model_Wallet.instance.sidCreditStars.onChange -= OnChangeWalletCashStars;
			
			ModelHost_Missions.instance.onChangeCurrentMission -= OnChangeCurrentMission;
			
			IService_GameSparks.instance.onAuthenticated -= OnAuthenticated;
			IService_GameSparks.instance.onReceivedMessage -= OnReceivedMessage;
			IService_GameSparks.instance.onChangedMessageList -= OnChangedMessageList;
			IService_GameSparks.instance.onChangedChallengeList -= OnChangedChallengeList;
			IService_GameSparks.instance.onChangedFriendList -= OnChangedFriendList;
			IService_IronSource.instance.onRewarded -= OnRewardedVideoAd;
						
			DelDelegate(view.buttonInfo);
			DelDelegate(view.buttonExit);
			DelDelegate(view.buttonMap);
			DelDelegate(view.buttonPlay);
			DelDelegate(view.buttonHeroes);
			DelDelegate(view.buttonAwards);
			DelDelegate(view.buttonOptions);
			DelDelegate(view.buttonProfile);
			DelDelegate(view.buttonAuthors);
			DelDelegate(view.buttonMultiplayer);
			DelDelegate(view.buttonShop.button);
			DelDelegate(view.buttonBannerAd.button);
			DelDelegate(view.buttonInterstitialAd.button);
			DelDelegate(view.buttonRewardedVideoAd.button);
			DelDelegate(view.buttonOfferwallAd.button);
			DelDelegate(view.buttonMessages.button);
			DelDelegate(view.buttonChallenges.button);
			DelDelegate(view.buttonFriends.button);
			DelDelegate(view.buttonFacebook.button);
			DelDelegate(view.buttonGameCenter.button);
			DelDelegate(view.buttonGooglePlayGames.button);
			DelDelegate(view.buttonKongregate.button);
			DelDelegate(view.buttonAmazonGameCircle.button);
			DelDelegate(view.buttonLeaderboardCampaignRank);
			DelDelegate(view.buttonLeaderboardMissionRank);
		}
		#endregion
		
		#region Event handlers
		/// <summary>
		/// A failed authentication (false) does nothing; on success both leaderboards are requested
		/// again, with the mission leaderboard using currMissionNum from the missions host.
		/// </summary>
		private void OnAuthenticated(bool result)
		{
			if (result)
			{
				IService_GameSparks.instance.LeaderboardsAroundMe("Player_MissionScore", ModelHost_Missions.instance.currMissionNum.ToString(), OnSuccessedMissionRank, OnFailedMissionRank);
				IService_GameSparks.instance.LeaderboardsAroundMe("Player_CampaignScore", string.Empty, OnSuccessedCampaignRank, OnFailedCampaignRank);
			}
		}
		
		private void OnClickButtonAuthors()
		{
			Command<Command_SwitchLayout>.instance.Show(Layout_Name.Campaign_Authors);
		}
		
		/// <summary>
		/// Each list-change handler rereads its count from the service rather than taking a value
		/// from the event.
		/// </summary>
		private void OnChangedMessageList()
		{
			view.buttonMessages.warningNum = IService_GameSparks.instance.messageListCount;
		}
		
		private void OnChangedChallengeList()
		{
			view.buttonChallenges.warningNum = IService_GameSparks.instance.challengeListCount;
		}
		
		private void OnChangedFriendList()
		{
			view.buttonFriends.warningNum = IService_GameSparks.instance.friendListCount;
		}
		
		/// <summary>
		/// Only two message types are handled, both by exact string match; any other type is
		/// ignored. The messageType must match the runtime subclass, because the as cast yields
		/// null otherwise and reading leaderboardName would then throw.
		/// </summary>
		private void OnReceivedMessage(ModelItem_Message model)
		{
			if (model.messageType == ".NewHighScoreMessage")
			{
				var message = model as ModelItem_Message_NewHighScore;
				var leaderboardName = message.leaderboardName;

				// A high-score message for one leaderboard refreshes only that leaderboard; an
				// unrecognised leaderboard name triggers no request.
				if (leaderboardName == "Player_MissionScore")
				{
					IService_GameSparks.instance.LeaderboardsAroundMe("Player_MissionScore", ModelHost_Missions.instance.currMissionNum.ToString(), OnSuccessedMissionRank, OnFailedMissionRank);
				}

				if (leaderboardName == "Player_CampaignScore")
				{
					IService_GameSparks.instance.LeaderboardsAroundMe("Player_CampaignScore", string.Empty, OnSuccessedCampaignRank, OnFailedCampaignRank);
				}
			}
			
			// A social-rank change triggers the same refresh logic as a new high score.
			if (model.messageType == ".SocialRankChangedMessage")
			{
				var message = model as ModelItem_Message_SocialRankChanged;
				var leaderboardName = message.leaderboardName;

				if (leaderboardName == "Player_MissionScore")
				{
					IService_GameSparks.instance.LeaderboardsAroundMe("Player_MissionScore", ModelHost_Missions.instance.currMissionNum.ToString(), OnSuccessedMissionRank, OnFailedMissionRank);
				}

				if (leaderboardName == "Player_CampaignScore")
				{
					IService_GameSparks.instance.LeaderboardsAroundMe("Player_CampaignScore", string.Empty, OnSuccessedCampaignRank, OnFailedCampaignRank);
				}
			}
		}
		
		/// <summary>
		/// Runs only when both the list container and the row prefab are assigned. Old rows are
		/// destroyed first so repeated refreshes don't stack up. One Item_Leader row is then added
		/// per entry in list order, and an empty list leaves the grid empty.
		/// </summary>
		private void OnSuccessedMissionRank(System.Collections.Generic.List<ModelItem_Leader> leaders)
		{
			if (view.itemLeaderMissionRankList && view.itemLeaderMissionRankPrefab)
			{
				ShadowTools.DestroyAllChildren(view.itemLeaderMissionRankList);
				for (var i = 0; i < leaders.Count; i++)
				{
					var itemLeader = NGUITools.AddChild(view.itemLeaderMissionRankList, view.itemLeaderMissionRankPrefab).GetComponent<Item_Leader>();
					itemLeader.Init(leaders[i]);
				}
				// repositionNow asks the NGUI UIGrid to lay out the newly added children again;
				// without it the new rows keep their default positions.
				view.itemLeaderMissionRankList.GetComponent<UIGrid>().repositionNow = true;
			}
		}
		
		/// <summary>
		/// On failure the stale rows are cleared, and no prefab is needed for that, so an error
		/// never leaves old rankings on screen.
		/// </summary>
		private void OnFailedMissionRank()
		{
			if (view.itemLeaderMissionRankList)
			{
				ShadowTools.DestroyAllChildren(view.itemLeaderMissionRankList);
			}
		}
		
		/// <summary>
		/// Same rebuild as the mission rank list, but for the campaign leaderboard container and
		/// prefab.
		/// </summary>
		private void OnSuccessedCampaignRank(System.Collections.Generic.List<ModelItem_Leader> leaders)
		{
			if (view.itemLeaderCampaignRankList && view.itemLeaderCampaignRankPrefab)
			{
				ShadowTools.DestroyAllChildren(view.itemLeaderCampaignRankList);
				for (var i = 0; i < leaders.Count; i++)
				{
					var itemLeader = NGUITools.AddChild(view.itemLeaderCampaignRankList, view.itemLeaderCampaignRankPrefab).GetComponent<Item_Leader>();
					itemLeader.Init(leaders[i]);
				}
				view.itemLeaderCampaignRankList.GetComponent<UIGrid>().repositionNow = true;
			}
		}
		
		private void OnFailedCampaignRank()
		{
			if (view.itemLeaderCampaignRankList)
			{
				ShadowTools.DestroyAllChildren(view.itemLeaderCampaignRankList);
			}
		}
		
		/// <summary>
		/// AudioListener.volume is global in Unity, so this sets the level for every source except
		/// the music, which ignores it.
		/// </summary>
		private void OnChangeOptionsSoundVolume(float value)
		{
			AudioListener.volume = value;
		}
			
		private void OnChangeOptionsMusicVolume(float value)
		{
			if (view.audioSourceMusic)
			{
				view.audioSourceMusic.volume = value;
			}
		}
		
		/// <summary>
		/// The incoming value is unused; showing the wallet total keeps the display right whether
		/// the event was a debit or a credit.
		/// </summary>
		private void OnChangeWalletCashCoins(int value)
		{
			view.itemWalletCurrencyCoins.cash = Model_Wallet.instance.CashCoins;
		}
		
		private void OnChangeWalletCashStars(int value)
		{
			view.itemWalletCurrencyStars.cash = Model_Wallet.instance.CashStars;
		}
		
		/// <summary>
		/// Writes "label #num : reward"; for example, if "Label_Mission" resolves to "Mission", num
		/// is 3 and the reward text is "50 Coins", the result is "Mission #3 : 50 Coins". The
		/// mission leaderboard is then requested for model.num.
		/// </summary>
		private void OnChangeCurrentMission(ModelItem_Mission model)
		{
			view.itemMissionInfo.infoText = string.Format("{0} #{1} : {2}", Localization.Get("Label_Mission"), model.num, model.formatItemMissionReward);
			
			IService_GameSparks.instance.LeaderboardsAroundMe("Player_MissionScore", model.num.ToString(), OnSuccessedMissionRank, OnFailedMissionRank);
		}
		
		/// <summary>
		/// The leaderboard buttons and the other plain navigation buttons below only ask
		/// Command_SwitchLayout to show a named layout; OnSwitchLayout is the listener that reacts
		/// to such switches here.
		/// </summary>
		private void OnClickButtonLeaderboardCampaignRank()
		{
			Command<Command_SwitchLayout>.instance.Show(Layout_Name.Common_LeaderboardCampaignRank);
		}
		
		private void OnClickButtonLeaderboardMissionRank()
		{
			Command<Command_SwitchLayout>.instance.Show(Layout_Name.Common_LeaderboardMissionRank);
		}
		
		/// <summary>
		/// Dialogs in this class all follow one order: fill header, message, colour, icon, answer
		/// callback and next layout on the shared singleton, dispatch the signal, then switch to
		/// Gameplay_Navigator. Because the singleton is shared, the last setup to run owns
		/// onButton.
		/// </summary>
		private void OnClickButtonExit()
		{
			ModelHost_Dialogs.instance.header = IServiceLocalization_Local.instance.Get("DialogBox_Header_GameExit");
			// The key names the message string in the local localization table.
			ModelHost_Dialogs.instance.message = IServiceLocalization_Local.instance.Get("DialogBox_Message_GameExit");
			
			ModelHost_Dialogs.instance.mainColor = ShadowPalette.White;
			ModelHost_Dialogs.instance.iconName = "Button_Login";
			ModelHost_Dialogs.instance.onButton = OnCallbackDialogGameExit;
			ModelHost_Dialogs.instance.nextLayout = Layout_Name.Campaign_Map;
			
			Signal_ShowDialog.instance.Dispatch(true, true, false);
			
			Command<Command_SwitchLayout>.instance.Show(Layout_Name.Gameplay_Navigator);
		}
		
		private void OnClickButtonInfo()
		{
			Command<Command_SwitchLayout>.instance.Show(Layout_Name.Common_Notes);
		}
		
		private void OnClickButtonShop()
		{
			Command<Command_SwitchLayout>.instance.Show(Layout_Name.Campaign_Products);
		}
		
		private void OnClickButtonHeroes()
		{
			Command<Command_SwitchLayout>.instance.Show(Layout_Name.Campaign_Heroes);
		}
		
		private void OnClickButtonMap()
		{
			Command<Command_SwitchLayout>.instance.Show(Layout_Name.Campaign_Map);
		}
		
		/// <summary>
		/// Scenes are loaded by name, so "Gameplay" and "Multiplayer" must exist in the build's
		/// scene list for these loads to succeed.
		/// </summary>
		private void OnClickButtonPlay()
		{
			SceneManager.LoadScene("Gameplay");
		}
		
		private void OnButtonDialogLevelPack1(ModelHost_Dialogs.Buttons button)
		{
			switch (button)
			{
				case ModelHost_Dialogs.Buttons.Accept:
					Command<Command_SwitchLayout>.instance.Show(Layout_Name.Campaign_Products);
					break;
					
				case ModelHost_Dialogs.Buttons.Reject:
					break;
			}
		}
		
		private void OnClickButtonAwards()
		{
			Command<Command_SwitchLayout>.instance.Show(Layout_Name.Campaign_Awards);
		}
		
		private void OnClickButtonOptions()
		{
			Command<Command_SwitchLayout>.instance.Show(Layout_Name.Common_Options);
		}
		
		private void OnClickButtonProfile()
		{
			Command<Command_SwitchLayout>.instance.Show(Layout_Name.Common_Profile);
		}
		
		private void OnClickButtonMultiplayer()
		{
			SceneManager.LoadScene("Multiplayer");
		}
		
		/// <summary>
		/// Banner and interstitial buttons call the ad service directly, with no confirmation
		/// dialog.
		/// </summary>
		private void OnClickButtonBannerAd()
		{
			IService_IronSource.instance.Show(IService_IronSource.AdType.BannerAd);
		}
		
		private void OnClickButtonInterstitialAd()
		{
			IService_IronSource.instance.Show(IService_IronSource.AdType.InterstitialAd);
		}
		
		/// <summary>
		/// Rewarded video takes three steps: this confirmation dialog, then
		/// OnCallbackDialogRewardedVideoAd shows the ad on Accept, and the service's onRewarded
		/// event later opens the slots through OnRewardedVideoAd.
		/// </summary>
		private void OnClickButtonRewardedVideoAd()
		{
			ModelHost_Dialogs.instance.header = IServiceLocalization_Local.instance.Get("DialogBox_Header_RewardedVideoAd");
			ModelHost_Dialogs.instance.message = IServiceLocalization_Local.instance.Get("DialogBox_Message_RewardedVideoAd");
			
			ModelHost_Dialogs.instance.mainColor = ShadowPalette.White;
			ModelHost_Dialogs.instance.iconName = "Button_CoinsPack_2";
			ModelHost_Dialogs.instance.onButton = OnCallbackDialogRewardedVideoAd;
			ModelHost_Dialogs.instance.nextLayout = Layout_Name.Campaign_Map;
			
			Signal_ShowDialog.instance.Dispatch(true, true, false);
			
			Command<Command_SwitchLayout>.instance.Show(Layout_Name.Gameplay_Navigator);
		}
		
		/// <summary>
		/// A watched video is rewarded with a free spin of the slots.
		/// </summary>
		private void OnRewardedVideoAd(string type, int amount)
		{
			// The reward type and amount passed by the service are not used; any reward leads to
			// the same layout.
			Command<Command_SwitchLayout>.instance.Show(Layout_Name.Common_Slots);
		}
		
		private void OnClickButtonOfferwallAd()
		{
			IService_IronSource.instance.Show(IService_IronSource.AdType.OfferwallAd);
		}
		
		/// <summary>
		/// Reject and any other button do nothing, so the ad is shown only after an explicit
		/// Accept.
		/// </summary>
		private void OnCallbackDialogRewardedVideoAd(ModelHost_Dialogs.Buttons button)
		{
			switch (button)
			{
				case ModelHost_Dialogs.Buttons.Accept:
					IService_IronSource.instance.Show(IService_IronSource.AdType.RewardedVideoAd);
					break;
					
				case ModelHost_Dialogs.Buttons.Reject:
					break;
			}
		}
		
		private void OnClickButtonMessages()
		{
			Command<Command_SwitchLayout>.instance.Show(Layout_Name.Common_Messages);
		}
		
		private void OnClickButtonChallenges()
		{
			Command<Command_SwitchLayout>.instance.Show(Layout_Name.Common_Challenges);
		}
		
		private void OnClickButtonFriends()
		{
			Command<Command_SwitchLayout>.instance.Show(Layout_Name.Common_FacebookFriends);
		}
		
		/// <summary>
		/// Three cases: initialised but not signed in opens a connect prompt, signed in opens the
		/// friend invite, and not initialised does nothing. The prompt is raised with
		/// Signal_ShowConnect and an icon sprite name instead of Signal_ShowDialog.
		/// </summary>
		private void OnClickButtonFacebook()
		{
			if (IService_Facebook.instance.isInitialized && !IService_Facebook.instance.isAuthenticated)
			{
				ModelHost_Dialogs.instance.header = IServiceLocalization_Local.instance.Get("DialogBox_Header_FacebookAuthenticate");
				ModelHost_Dialogs.instance.message = IServiceLocalization_Local.instance.Get("DialogBox_Message_FacebookAuthenticate");
				ModelHost_Dialogs.instance.mainColor = ShadowPalette.White;
				ModelHost_Dialogs.instance.iconName = "Button_Info";
				ModelHost_Dialogs.instance.onButton = OnCallbackDialogFacebookAuthenticate;
				ModelHost_Dialogs.instance.nextLayout = Layout_Name.Campaign_Map;
				
				Signal_ShowConnect.instance.Dispatch("IconService-Facebook-Blue@80", "Button_Login");
				
				Command<Command_SwitchLayout>.instance.Show(Layout_Name.Gameplay_Navigator);
			}
			else if (IService_Facebook.instance.isAuthenticated)
			{
				IService_Facebook.instance.FriendsInvite();
			}
		}
		
		/// <summary>
		/// Connect starts authentication; DontShow stores the preference; any other button falls
		/// through the switch with no effect.
		/// </summary>
		private void OnCallbackDialogFacebookAuthenticate(ModelHost_Dialogs.Buttons button)
		{
			switch (button)
			{
				case ModelHost_Dialogs.Buttons.Connect:
					IService_Facebook.instance.Authenticate();
				break;
				
				case ModelHost_Dialogs.Buttons.DontShow:
					// Stores 1 when the toggle that raised the current NGUI event is checked and 0
					// when it is not, persisting the "don't show" choice for this connect prompt.
					ModelHost_Options.instance.dontShowConnectFacebook.SetValue(UIToggle.current.value == false ? 0 : 1);
					break;
			}
		}
		
		/// <summary>
		/// Same three-way flow as Facebook, but a signed-in player gets the achievements UI instead
		/// of an invite.
		/// </summary>
		private void OnClickButtonGameCenter()
		{
			if (IService_GameCenter.instance.isInitialized && !IService_GameCenter.instance.isAuthenticated)
			{
				ModelHost_Dialogs.instance.header = IServiceLocalization_Local.instance.Get("DialogBox_Header_GameCenterAuthenticate");
				ModelHost_Dialogs.instance.message = IServiceLocalization_Local.instance.Get("DialogBox_Message_GameCenterAuthenticate");
				ModelHost_Dialogs.instance.mainColor = ShadowPalette.White;
				ModelHost_Dialogs.instance.iconName = "Button_Info";
				ModelHost_Dialogs.instance.onButton = OnCallbackDialogGameCenterAuthenticate;
				ModelHost_Dialogs.instance.nextLayout = Layout_Name.Campaign_Map;
				
				Signal_ShowConnect.instance.Dispatch("IconService-GameCenter-Color@80", "Button_Login");
				
				Command<Command_SwitchLayout>.instance.Show(Layout_Name.Gameplay_Navigator);
			}
			else if (IService_GameCenter.instance.isAuthenticated)
			{
				IService_GameCenter.instance.ShowAchievementsUI();
			}
		}
		
		/// <summary>
		/// Connect and DontShow behave as in the Facebook callback, writing to the Game Center
		/// preference.
		/// </summary>
		private void OnCallbackDialogGameCenterAuthenticate(ModelHost_Dialogs.Buttons button)
		{
			switch (button)
			{
				case ModelHost_Dialogs.Buttons.Connect:
					IService_GameCenter.instance.Authenticate();
				break;
				
				case ModelHost_Dialogs.Buttons.DontShow:
					ModelHost_Options.instance.dontShowConnectGameCenter.SetValue(UIToggle.current.value == false ? 0 : 1);
					break;
			}
		}
		
		/// <summary>
		/// Same three-way flow; a signed-in player is sent to the achievements UI.
		/// </summary>
		private void OnClickButtonGooglePlayGames()
		{
			if (IService_GooglePlayGames.instance.isInitialized && !IService_GooglePlayGames.instance.isAuthenticated)
			{
				ModelHost_Dialogs.instance.header = IServiceLocalization_Local.instance.Get("DialogBox_Header_GooglePlayGamesAuthenticate");
				ModelHost_Dialogs.instance.message = IServiceLocalization_Local.instance.Get("DialogBox_Message_GooglePlayGamesAuthenticate");
				ModelHost_Dialogs.instance.mainColor = ShadowPalette.White;
				ModelHost_Dialogs.instance.iconName = "Button_Info";
				ModelHost_Dialogs.instance.onButton = OnCallbackDialogGooglePlayGamesAuthenticate;
				ModelHost_Dialogs.instance.nextLayout = Layout_Name.Campaign_Map;
				
				Signal_ShowConnect.instance.Dispatch("IconService-GooglePlayGames-Green@80", "Button_Login");
				
				Command<Command_SwitchLayout>.instance.Show(Layout_Name.Gameplay_Navigator);
			}
			else if (IService_GooglePlayGames.instance.isAuthenticated)
			{
				IService_GooglePlayGames.instance.ShowAchievementsUI();
			}
		}
		
		/// <summary>
		/// Connect authenticates; DontShow writes the Google Play Games preference from the current
		/// toggle.
		/// </summary>
		private void OnCallbackDialogGooglePlayGamesAuthenticate(ModelHost_Dialogs.Buttons button)
		{
			switch (button)
			{
				case ModelHost_Dialogs.Buttons.Connect:
					IService_GooglePlayGames.instance.Authenticate();
				break;
				
				case ModelHost_Dialogs.Buttons.DontShow:
					ModelHost_Options.instance.dontShowConnectGooglePlayGames.SetValue(UIToggle.current.value == false ? 0 : 1);
					break;
			}
		}
		
		/// <summary>
		/// Same three-way flow; a signed-in player gets the invitation box.
		/// </summary>
		private void OnClickButtonKongregate()
		{
			if (IService_Kongregate.instance.isInitialized && !IService_Kongregate.instance.isAuthenticated)
			{
				ModelHost_Dialogs.instance.header = IServiceLocalization_Local.instance.Get("DialogBox_Header_KongregateAuthenticate");
				ModelHost_Dialogs.instance.message = IServiceLocalization_Local.instance.Get("DialogBox_Message_KongregateAuthenticate");
				ModelHost_Dialogs.instance.mainColor = ShadowPalette.White;
				ModelHost_Dialogs.instance.iconName = "Button_Info";
				ModelHost_Dialogs.instance.onButton = OnCallbackDialogKongregateAuthenticate;
				ModelHost_Dialogs.instance.nextLayout = Layout_Name.Campaign_Map;
				
				Signal_ShowConnect.instance.Dispatch("IconService-Kongregate-Red@80", "Button_Login");
				
				Command<Command_SwitchLayout>.instance.Show(Layout_Name.Gameplay_Navigator);
			}
			else if (IService_Kongregate.instance.isAuthenticated)
			{
				IService_Kongregate.instance.ShowInvitationBox();
			}
		}
		
		/// <summary>
		/// Connect authenticates; DontShow writes the Kongregate preference from the current
		/// toggle.
		/// </summary>
		private void OnCallbackDialogKongregateAuthenticate(ModelHost_Dialogs.Buttons button)
		{
			switch (button)
			{
				case ModelHost_Dialogs.Buttons.Connect:
					IService_Kongregate.instance.Authenticate();
				break;
				
				case ModelHost_Dialogs.Buttons.DontShow:
					ModelHost_Options.instance.dontShowConnectKongregate.SetValue(UIToggle.current.value == false ? 0 : 1);
					break;
			}
		}
		
		/// <summary>
		/// Same three-way flow; a signed-in player is sent to the achievements UI.
		/// </summary>
		private void OnClickButtonAmazonGameCircle()
		{
			if (IService_AmazonGameCircle.instance.isInitialized && !IService_AmazonGameCircle.instance.isAuthenticated)
			{
				ModelHost_Dialogs.instance.header = IServiceLocalization_Local.instance.Get("DialogBox_Header_AmazonGameCircleAuthenticate");
				ModelHost_Dialogs.instance.message = IServiceLocalization_Local.instance.Get("DialogBox_Message_AmazonGameCircleAuthenticate");
				ModelHost_Dialogs.instance.mainColor = ShadowPalette.White;
				ModelHost_Dialogs.instance.iconName = "Button_Info";
				ModelHost_Dialogs.instance.onButton = OnCallbackDialogAmazonGameCircleAuthenticate;
				ModelHost_Dialogs.instance.nextLayout = Layout_Name.Campaign_Map;
				
				Signal_ShowConnect.instance.Dispatch("IconService-AmazonGameCircle-Color@80", "Button_Login");
				
				Command<Command_SwitchLayout>.instance.Show(Layout_Name.Gameplay_Navigator);
			}
			else if (IService_AmazonGameCircle.instance.isAuthenticated)
			{
				IService_AmazonGameCircle.instance.ShowAchievementsUI();
			}
		}
		
		/// <summary>
		/// Connect authenticates; DontShow writes a stored preference from the current toggle.
		/// </summary>
		private void OnCallbackDialogAmazonGameCircleAuthenticate(ModelHost_Dialogs.Buttons button)
		{
			switch (button)
			{
				case ModelHost_Dialogs.Buttons.Connect:
					IService_AmazonGameCircle.instance.Authenticate();
				break;
				
				case ModelHost_Dialogs.Buttons.DontShow:
					ModelHost_Options.instance.dontShowConnectKongregate.SetValue(UIToggle.current.value == false ? 0 : 1);
					break;
			}
		}
		
		/// <summary>
		/// Exactly one of Play and Map is visible: Play only while the campaign map is shown, Map
		/// on every other layout.
		/// </summary>
		private void OnSwitchLayout(Layout_Name layout)
		{
			NGUITools.SetActiveSelf(view.buttonPlay.gameObject, layout == Layout_Name.Campaign_Map);
			NGUITools.SetActiveSelf(view.buttonMap.gameObject, layout != Layout_Name.Campaign_Map);
		}
		#endregion
		
		/// <summary>
		/// Accept quits the application; Reject and any other button close nothing here and leave
		/// the game running.
		/// </summary>
		private void OnCallbackDialogGameExit(ModelHost_Dialogs.Buttons button)
		{
			switch (button)
			{
				case ModelHost_Dialogs.Buttons.Accept:
					Application.Quit();
					break;

				case ModelHost_Dialogs.Buttons.Reject:
					break;
			}
		}
		
		/// <summary>
		/// Unity calls this once per frame while the component is enabled.
		/// </summary>
		private void Update()
		{
			// Escape runs the same exit-dialog setup as the exit button, once for each frame the
			// key goes down.
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				ModelHost_Dialogs.instance.header = IServiceLocalization_Local.instance.Get("DialogBox_Header_GameExit");
				ModelHost_Dialogs.instance.message = IServiceLocalization_Local.instance.Get("DialogBox_Message_GameExit");
				
				ModelHost_Dialogs.instance.mainColor = ShadowPalette.White;
				ModelHost_Dialogs.instance.iconName = "Button_Login";
				ModelHost_Dialogs.instance.onButton = OnCallbackDialogGameExit;
				ModelHost_Dialogs.instance.nextLayout = Layout_Name.Campaign_Map;
				
				Signal_ShowDialog.instance.Dispatch(true, true, false);
				
				Command<Command_SwitchLayout>.instance.Show(Layout_Name.Gameplay_Navigator);
			}
			
			// Each flag is compared before it is written, so setters run only when the computed
			// state changes. Facebook needs its service initialised, a GameSparks sign-in and a
			// likely internet connection.
			if (view.buttonFacebook.isEnabled != (IService_Facebook.instance.isInitialized && IService_GameSparks.instance.isAuthenticated && ContextView_Common.internetPossiblyAvailable))
			{
				view.buttonFacebook.isEnabled = IService_Facebook.instance.isInitialized && IService_GameSparks.instance.isAuthenticated && ContextView_Common.internetPossiblyAvailable;
			}
			
			// The warning marker shows whenever Facebook is not signed in, whether or not the
			// button is enabled.
			if (view.buttonFacebook.isWarning != !IService_Facebook.instance.isAuthenticated)
			{
				view.buttonFacebook.isWarning = !IService_Facebook.instance.isAuthenticated;
			}
			
			// Google Play Games needs its service initialised and a GameSparks sign-in; no
			// internet check is made for it.
			if (view.buttonGooglePlayGames.isEnabled != (IService_GooglePlayGames.instance.isInitialized && IService_GameSparks.instance.isAuthenticated))
			{
				view.buttonGooglePlayGames.isEnabled = IService_GooglePlayGames.instance.isInitialized && IService_GameSparks.instance.isAuthenticated;
			}
			
			if (view.buttonGooglePlayGames.isWarning != !IService_GooglePlayGames.instance.isAuthenticated)
			{
				view.buttonGooglePlayGames.isWarning = !IService_GooglePlayGames.instance.isAuthenticated;
			}
			
			// The profile button is enabled exactly while GameSparks is signed in.
			if (view.buttonProfile.isEnabled != IService_GameSparks.instance.isAuthenticated)
			{
				view.buttonProfile.isEnabled = IService_GameSparks.instance.isAuthenticated;
			}
			
			// The shop needs the IService_Unity service initialised, a GameSparks sign-in and a
			// likely connection. warningVFX is written inside the same branch, so it follows
			// isEnabled and is updated only when isEnabled changes.
			if (view.buttonShop.isEnabled != (IService_Unity.instance.isInitialized && IService_GameSparks.instance.isAuthenticated && ContextView_Common.internetPossiblyAvailable))
			{
				view.buttonShop.isEnabled = IService_Unity.instance.isInitialized && IService_GameSparks.instance.isAuthenticated && ContextView_Common.internetPossiblyAvailable;
				view.buttonShop.warningVFX = IService_Unity.instance.isInitialized && IService_GameSparks.instance.isAuthenticated && ContextView_Common.internetPossiblyAvailable;
			}
			
			// Rewarded video and offerwall buttons follow ad availability plus connectivity, again
			// setting warningVFX only when the enabled state flips.
			if (view.buttonRewardedVideoAd.isEnabled != (IService_IronSource.instance.isRewardedVideoAvailable && ContextView_Common.internetPossiblyAvailable))
			{
				view.buttonRewardedVideoAd.isEnabled = IService_IronSource.instance.isRewardedVideoAvailable && ContextView_Common.internetPossiblyAvailable;
				view.buttonRewardedVideoAd.warningVFX = IService_IronSource.instance.isRewardedVideoAvailable && ContextView_Common.internetPossiblyAvailable;
			}
			
			if (view.buttonOfferwallAd.isEnabled != (IService_IronSource.instance.isOfferwallAvailable && ContextView_Common.internetPossiblyAvailable))
			{
				view.buttonOfferwallAd.isEnabled = IService_IronSource.instance.isOfferwallAvailable && ContextView_Common.internetPossiblyAvailable;
				view.buttonOfferwallAd.warningVFX = IService_IronSource.instance.isOfferwallAvailable && ContextView_Common.internetPossiblyAvailable;
			}
		}
	}
}

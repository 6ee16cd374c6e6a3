/*
 * Drives the campaign's main navigation bar. It routes button clicks to layouts, scenes, social
 * screens and dialogs, and keeps wallet totals, audio volumes, mission info and button states in
 * step with shared models. OnBind subscribes to layout, options, wallet, mission, ad-reward and
 * internet events, wires every button by handler name, pushes current values into the view and
 * sets which buttons start visible. OnFree undoes the subscriptions and the button wiring. Update
 * polls the Escape key and rewarded-ad availability every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MiroLor.BattleTime.Campaign
{
    public class MediatorPanel_Navigator : Mediator_Panel<ViewPanel_Navigator>
    {
        protected override void OnBind()
        {
            base.OnBind();
            Common.SwitchLayout.onSwitchLayout += OnSwitchLayout;
            Common.Options.onChange += OnChangeOptions;
            Common.Wallet.onChange += OnChangeWallet;
            Common.Missions.onChangeCurrentMission += OnChangeCurrentMission;
            MiroLor.Ads.onAdRewarded += OnAdAwarded;

            MiroLor.internetStatus += OnChangeInternetStatus;

            // Each string names a handler method of this class, so renaming a handler means
            // changing its string here too.
            SetDelegate(view.buttonInfo, "OnClickButtonInfo");
            SetDelegate(view.buttonShop, "OnClickButtonShop");
            SetDelegate(view.buttonExit, "OnClickButtonExit");
            SetDelegate(view.buttonHeroes, "OnClickButtonHeroes");
            SetDelegate(view.buttonMap, "OnClickButtonMap");
            SetDelegate(view.buttonPlay, "OnClickButtonPlay");
            SetDelegate(view.buttonAwards, "OnClickButtonAwards");
            SetDelegate(view.buttonOptions, "OnClickButtonOptions");
            SetDelegate(view.buttonAuthors, "OnClickButtonAuthors");
            SetDelegate(view.buttonProfile, "OnClickButtonProfile");
            SetDelegate(view.buttonMultiplayer, "OnClickButtonMultiplayer");
            SetDelegate(view.buttonVerification, "OnClickButtonVerification");
            SetDelegate(view.buttonShowAd, "OnClickButtonShowAd");
            SetDelegate(view.buttonAchievements, "OnClickButtonAchievements");
            SetDelegate(view.buttonLeaderboards, "OnClickButtonLeaderboards");
            SetDelegate(view.buttonCloudSave, "OnClickButtonCloudSave");
            SetDelegate(view.buttonCloudLoad, "OnClickButtonCloudLoad");

            if (view.audioSourceMusic)
            {
                // Music ignores the listener volume, so the sound option set on AudioListener does
                // not scale it and only the music option controls it.
                view.audioSourceMusic.ignoreListenerVolume = true;
                view.audioSourceMusic.volume = Common.Options.musicVolume.value;
            }
            AudioListener.volume = Common.Options.soundVolume.value;

            // Seeded once here; later changes arrive through OnChangeWallet.
            view.itemWalletCurrencyCoins.cash = Common.Wallet.sidCashCoins.value;
            view.itemWalletCurrencyStars.cash = Common.Wallet.sidCashStars.value;

            // Applies the current connection state right away rather than waiting for the first
            // status event.
            OnChangeInternetStatus(MiroLor.internetPossiblyAvailable);

            // Starting visibility: the achievements, ad and shop buttons are shown, while
            // verification, leaderboards, both cloud buttons, exit and multiplayer are hidden.
            NGUITools.SetActiveSelf(view.buttonVerification.gameObject, false);
            NGUITools.SetActiveSelf(view.buttonAchievements.gameObject, true);
            NGUITools.SetActiveSelf(view.buttonLeaderboards.gameObject, false);
            NGUITools.SetActiveSelf(view.buttonCloudSave.gameObject, false);
            NGUITools.SetActiveSelf(view.buttonCloudLoad.gameObject, false);
            NGUITools.SetActiveSelf(view.buttonShowAd.gameObject, true);
            NGUITools.SetActiveSelf(view.buttonShop.gameObject, true);
			NGUITools.SetActiveSelf(view.buttonExit.gameObject, false);

            view.buttonMultiplayer.gameObject.SetActive(false);
        }
        
		protected override void OnFree()
        {
            base.OnFree();
            Common.SwitchLayout.onSwitchLayout -= OnSwitchLayout;
            Common.Options.onChange -= OnChangeOptions;
            Common.Wallet.onChange -= OnChangeWallet;
            Common.Missions.onChangeCurrentMission -= OnChangeCurrentMission;
            MiroLor.Ads.onAdRewarded -= OnAdAwarded;

            MiroLor.internetStatus -= OnChangeInternetStatus;

            // Every button wired in OnBind is unwired here.
            DelDelegate(view.buttonInfo);
            DelDelegate(view.buttonShop);
            DelDelegate(view.buttonExit);
            DelDelegate(view.buttonHeroes);
            DelDelegate(view.buttonMap);
            DelDelegate(view.buttonPlay);
            DelDelegate(view.buttonAwards);
            DelDelegate(view.buttonOptions);
            DelDelegate(view.buttonAuthors);
            DelDelegate(view.buttonProfile);
            DelDelegate(view.buttonMultiplayer);
            DelDelegate(view.buttonVerification);
            DelDelegate(view.buttonShowAd);
            DelDelegate(view.buttonAchievements);
            DelDelegate(view.buttonLeaderboards);
            DelDelegate(view.buttonCloudSave);
            DelDelegate(view.buttonCloudLoad);
        }

		void OnChangeOptions()
        {
            // Reapplies both volumes whenever any option changes, using the same rule as OnBind.
            if (view.audioSourceMusic) view.audioSourceMusic.volume = Common.Options.musicVolume.value;
            AudioListener.volume = Common.Options.soundVolume.value;
        }
		void OnChangeWallet()
        {
            view.itemWalletCurrencyCoins.cash = Common.Wallet.sidCashCoins.value;
            view.itemWalletCurrencyStars.cash = Common.Wallet.sidCashStars.value;
        }

        void OnChangeCurrentMission(ModelItem_Mission model)
        {
            var status = model.nextDifficultyTitle;
            var progress = model.lastMissionStatus;
            // Builds the number, difficulty title and last status on the first line and the reward
            // text on the second. For example, mission 7 gives "#7 - title : status" followed by
            // the reward line.
            view.itemMissionInfo.infoText = string.Format("#{0} - {1} : {2}\n{3}", model.num, status, progress, model.formatItemMissionReward);
        }

		#region Click buttons
        void OnClickButtonAchievements()
        {
            MiroLor.Social.ShowAchievementsUI();
        }
        void OnClickButtonLeaderboards()
        {
            MiroLor.Social.ShowLeaderboardUI();
        }
        void OnClickButtonCloudSave()
        {
            MiroLor.Social.ShowSelectSavedGameUI();
        }
        void OnClickButtonCloudLoad()
        {
        }

        void OnClickButtonExit()
        {
            // The exit dialog names the map as its next layout. The switch below moves to the
            // gameplay navigator layout, which makes OnSwitchLayout hide Play and show Map.
            Common.Dialogs.header = MiroLor.Local.Get("DialogBox_Header_GameExit");
            Common.Dialogs.message = MiroLor.Local.Get("DialogBox_Message_GameExit");
            Common.Dialogs.mainColor = ShadowPalette.White;
            Common.Dialogs.iconName = "Button_Login";
            Common.Dialogs.onButton = OnCallbackDialogGameExit;
            Common.Dialogs.nextLayout = Layout_Name.Campaign_Map;
            Common.ShowDialog.Dispatch(true, true, false);
            Common.SwitchLayout.Show(Layout_Name.Gameplay_Navigator);
        }
        void OnClickButtonInfo()
        {
            Common.SwitchLayout.Show(Layout_Name.Common_Notes);
        }
        void OnClickButtonShop()
        {
            Common.SwitchLayout.Show(Layout_Name.Campaign_Products);
        }
        void OnClickButtonHeroes()
        {
            Common.SwitchLayout.Show(Layout_Name.Campaign_Heroes);
        }
        void OnClickButtonMap()
        {
            Common.SwitchLayout.Show(Layout_Name.Campaign_Map);
        }
        void OnClickButtonPlay()
        {
            // Loads the Gameplay scene directly, without a dialog.
            SceneManager.LoadScene("Gameplay");
        }
        /// <summary>
        /// Accept opens the products layout; Reject does nothing.
        /// </summary>
        void OnButtonDialogLevelPack1(ModelHost_Dialogs.Buttons button)
        {
            switch (button)
            {
                case ModelHost_Dialogs.Buttons.Accept:
                    Common.SwitchLayout.Show(Layout_Name.Campaign_Products);
                    break;
                case ModelHost_Dialogs.Buttons.Reject:
                    break;
            }
        }
        void OnClickButtonAwards()
        {
            Common.SwitchLayout.Show(Layout_Name.Campaign_Awards);
        }
        void OnClickButtonOptions()
        {
            Common.SwitchLayout.Show(Layout_Name.Common_Options);
        }
        void OnClickButtonAuthors()
        {
            Common.SwitchLayout.Show(Layout_Name.Campaign_Authors);
        }
        void OnClickButtonProfile()
        {
            Common.SwitchLayout.Show(Layout_Name.Common_Profile);
        }
        void OnClickButtonMultiplayer()
        {
            SceneManager.LoadScene("Multiplayer");
        }
        void OnClickButtonVerification()
        {
            // Runs the ad agent's integration check, then shows an interstitial ad.
            Supersonic.Agent.validateIntegration();

            MiroLor.Ads.Show(IServiceAds.AdType.InterstitialAd);
        }
        void OnClickButtonShowAd()
        {
            // Asks before showing a rewarded video. The ad starts only when OnCallbackDialogAdShow
            // receives Accept.
            Common.Dialogs.header = MiroLor.Local.Get("DialogBox_Header_AdShow");
            Common.Dialogs.message = MiroLor.Local.Get("DialogBox_Message_AdShow");
            Common.Dialogs.mainColor = ShadowPalette.White;
            Common.Dialogs.iconName = "Button_CoinsPack_2";
            Common.Dialogs.onButton = OnCallbackDialogAdShow;
            Common.Dialogs.nextLayout = Layout_Name.Campaign_Map;
            Common.ShowDialog.Dispatch(true, true, false);
            Common.SwitchLayout.Show(Layout_Name.Gameplay_Navigator);
        }
		#endregion Click buttons

        void OnCallbackDialogAdShow(ModelHost_Dialogs.Buttons button)
        {
            switch (button)
            {
                case ModelHost_Dialogs.Buttons.Accept:
                    MiroLor.Ads.Show(IServiceAds.AdType.RewardBasedVideoAd);
                    break;
                case ModelHost_Dialogs.Buttons.Reject:
                    break;
            }
        }
        /// <summary>
        /// The reward type and amount are not read here; any reward opens the slots layout.
        /// </summary>
        void OnAdAwarded(string type, int amount)
        {
            Common.SwitchLayout.Show(Layout_Name.Common_Slots);
        }
        
        void OnChangeInternetStatus(bool online)
        {
            // The shop button is clickable only while online, but it stays visible either way.
            view.buttonShop.isEnabled = online;
        }

		void OnSwitchLayout(Layout_Name layout)
		{
			switch(layout)
			{
                // On the map, the Play button replaces the Map button. On every other layout, Map
                // is shown so the player can switch back.
                case Layout_Name.Campaign_Map:
					NGUITools.SetActiveSelf(view.buttonPlay.gameObject, true);
					NGUITools.SetActiveSelf(view.buttonMap.gameObject, false);
					break;
				default:
                    NGUITools.SetActiveSelf(view.buttonPlay.gameObject, false);
                    NGUITools.SetActiveSelf(view.buttonMap.gameObject, true);
                    break;
			}
		}

        void OnCallbackDialogGameExit(ModelHost_Dialogs.Buttons button)
        {
            switch (button)
            {
                case ModelHost_Dialogs.Buttons.Accept:
                    // Accept quits the application; Reject does nothing.
                    Application.Quit();
                    break;
                case ModelHost_Dialogs.Buttons.Reject:
                    break;
            }
        }

        void Update()
        {
            // Escape opens the same dialog as the exit button, once per key press, even though
            // that button starts hidden.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Common.Dialogs.header = MiroLor.Local.Get("DialogBox_Header_GameExit");
                Common.Dialogs.message = MiroLor.Local.Get("DialogBox_Message_GameExit");
                Common.Dialogs.mainColor = ShadowPalette.White;
                Common.Dialogs.iconName = "Button_Login";
                Common.Dialogs.onButton = OnCallbackDialogGameExit;
                Common.Dialogs.nextLayout = Layout_Name.Campaign_Map;
                Common.ShowDialog.Dispatch(true, true, false);
                Common.SwitchLayout.Show(Layout_Name.Gameplay_Navigator);
            }

            // Availability is polled each frame, but the button and its effect are written only
            // when the enabled state differs, so the effect's visibility follows the ad's
            // availability.
            if (view.buttonShowAd.isEnabled != MiroLor.Ads.isRewardedVideoAvailable)
            {
                view.buttonShowAd.isEnabled  = MiroLor.Ads.isRewardedVideoAvailable;
                NGUITools.SetActiveSelf(view.vfxShowAd.gameObject, MiroLor.Ads.isRewardedVideoAvailable);
            }
        }
    }
}

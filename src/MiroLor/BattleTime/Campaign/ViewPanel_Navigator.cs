/*
 * Holds the inspector-assigned widgets of a campaign navigation panel: mission info, coin and star
 * wallet displays, a set of buttons, an ad effect and the panel's music source. Apart from the
 * base binding, its only logic is in OnBind, which takes the music source from the panel's own
 * GameObject.
 */
namespace MiroLor.BattleTime.Campaign
{
    using LorvoTix.BattleTime.Campaign;
    using UnityEngine;

    public class ViewPanel_Navigator : View_Panel<ViewPanel_Navigator>
    {
        public AudioSource audioSourceMusic;
        public Item_MissionInfo itemMissionInfo;
        public Item_WalletCurrency itemWalletCurrencyCoins;
        public Item_WalletCurrency itemWalletCurrencyStars;
        public UIButton buttonInfo;
        public UIButton buttonShop;
        public UIButton buttonExit;
        public UIButton buttonHeroes;
        public UIButton buttonMap;
        public UIButton buttonPlay;
        public UIButton buttonAwards;
        public UIButton buttonOptions;
        public UIButton buttonAuthors;
        public UIButton buttonProfile;
        public UIButton buttonMultiplayer;
        public UIButton buttonVerification;
        public UIButton buttonShowAd;
        public UIButton buttonAchievements;
        public UIButton buttonLeaderboards;
        public UIButton buttonCloudSave;
        public UIButton buttonCloudLoad;
        public ParticleSystem vfxShowAd;

        public override void OnBind()
        {
            base.OnBind();
            // Overwrites any inspector value with the AudioSource on this same GameObject; if none
            // is attached, audioSourceMusic ends up null.
            this.audioSourceMusic = base.GetComponent<AudioSource>();
        }
    }
}

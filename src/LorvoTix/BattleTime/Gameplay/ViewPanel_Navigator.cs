using UnityEngine;
using LorvoTix.Shadow;

namespace LorvoTix.BattleTime.Gameplay
{
    /// <summary>
    /// The battle's menu bar: Campaign, Manual, Options, Restart and Play buttons, and the music
    /// source on this object with the map, victory and defeat tracks. The bar itself is always on
    /// screen; the mediator switches its buttons per layout.
    /// </summary>
    [RequireComponent(typeof(AudioSource))]
    public class ViewPanel_Navigator : View_Panel<ViewPanel_Navigator>
    {
        public UIButton buttonCampaign;
        public UIButton buttonManual;
        public UIButton buttonOptions;
        public UIButton buttonRestart;
        public UIButton buttonPlay;

        [HideInInspector]
        public AudioSource audioSourceMusic;
        public AudioClip musicMap1;
        public AudioClip musicMap2;
        public AudioClip musicMap3;
        public AudioClip musicVictory;
        public AudioClip musicDefeat;

        public override void OnBind()
        {
            base.OnBind();
            Show();
        }
    }
}

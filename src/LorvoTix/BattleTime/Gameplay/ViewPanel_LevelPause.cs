using UnityEngine;
using LorvoTix.Shadow;

namespace LorvoTix.BattleTime.Gameplay
{
    /// <summary>
    /// The pause panel: the mission's status, the sound and music sliders, the blood toggle and
    /// the lock that returns to the battle. The setters skip equal values.
    /// </summary>
    public class ViewPanel_LevelPause : View_Panel<ViewPanel_LevelPause>
    {
        public UILabel labelMissionInfo;
        public UISlider sliderSound;
        public UISlider sliderMusic;
        public UIToggle toggleBlood;
        public GameObject widgetLock;
        public AudioClip acSlider;

        public string labelMissionInfoText { set { if (labelMissionInfo) labelMissionInfo.text = value; } }
        public float sliderSoundValue { set { if (sliderSound && sliderSound.value != value) sliderSound.value = value; } }
        public float sliderMusicValue { set { if (sliderMusic && sliderMusic.value != value) sliderMusic.value = value; } }
        public bool toggleBloodValue { set { if (toggleBlood && toggleBlood.value != value) toggleBlood.value = value; } }
    }
}

/*
 * Drives the panel shown for the Common_Options layout during a level. It pushes slider and toggle
 * changes into ModelHost_Options and seeds the controls from those options in OnPrep. OnPrep
 * subscribes to layout switches, level loading and the optional lock widget, and OnFree removes
 * each of those, so a new subscription needs a matching removal. The mission label is rebuilt
 * whenever Model_LevelHost reports the level loaded, and the lock widget returns to
 * Gameplay_Field.
 */
using LorvoTix.Shadow;
using MiroLor.BattleTime;
using UnityEngine;

namespace LorvoTix.BattleTime.Gameplay
{
    public class MediatorPanel_LevelPause : Mediator_Panel<ViewPanel_LevelPause>
    {
        #region Behaviour

        /// <summary>
        /// Time.time of the last slider click sound, starting at 0, used to throttle that sound
        /// while the slider is dragged.
        /// </summary>
        float tClip;

        #endregion
        #region Mediator

        protected override void OnPrep()
        {
            base.OnPrep();

            // UIProgressBar
            SetDelegate(view.sliderSound  , "OnChangeSliderSound");
            SetDelegate(view.sliderMusic  , "OnChangeSliderMusic");

            // UIToggle
            SetDelegate(view.toggleBlood, "OnChangeToggleBlood");

            // Layout switching
            Command<Command_SwitchLayout>.instance.onSwitchLayout += OnSwitchLayout;

            // LevelStatus
            Model_LevelHost.instance.levelLoaded.Listener += UpdateLabelMissionInfo;

            // The lock widget is optional, and OnFree checks the same condition before detaching.
            if (view.widgetLock)
            {
                UIEventListener.Get(view.widgetLock).onClick += OnClickLock;
            }

            // Options
            view.sliderSoundValue = ModelHost_Options.instance.soundVolume.value;
            view.sliderMusicValue = ModelHost_Options.instance.musicVolume.value;
            view.toggleBloodValue = (ModelHost_Options.instance.bloodSwitch.value == 1);
        }
        protected override void OnFree()
        {
            base.OnFree();

            DelDelegate(view.sliderSound);
            DelDelegate(view.sliderMusic);

            DelDelegate(view.toggleBlood);

            // Layout switching
            Command<Command_SwitchLayout>.instance.onSwitchLayout -= OnSwitchLayout;

            // LevelStatus
            Model_LevelHost.instance.levelLoaded.Listener -= UpdateLabelMissionInfo;

            if (view.widgetLock)
            {
                UIEventListener.Get(view.widgetLock).onClick -= OnClickLock;
            }
        }
        #endregion
        #region Callback

        void UpdateLabelMissionInfo()
        {
            // Uses currDifficulty as it stands when levelLoaded fires; the localized format gets
            // the difficulty title as {0} and the mission number as {1}.
            string difficulty = Model_LevelHost.instance.mission.GetDifficultyTitle(Model_LevelHost.instance.currDifficulty);
            string strTTC     = IServiceLocalization_Local.instance.Get("LevelStatus_TapToContinue");

            view.labelMissionInfoText = string.Format(strTTC, difficulty, Model_LevelHost.instance.mission.num);
        }
        
        void OnChangeSliderSound()
        {
            ModelHost_Options.instance.soundVolume.SetValue(UIProgressBar.current.value);

            // sound effect : click
            if (view.acSlider && Time.time - tClip > 0.1f )
            {
                tClip = Time.time;
                ShadowTools.PlayAudioClip(view.acSlider, 1.0f, 0.0f);
            }
        }
        void OnChangeSliderMusic()
        {
            ModelHost_Options.instance.musicVolume.SetValue(UIProgressBar.current.value);
        }

        void OnChangeToggleBlood()
        {
            ModelHost_Options.instance.bloodSwitch.SetValue( UIToggle.current.value ? 1 : 0 );
        }

        #endregion
        #region Delegates

        void OnClickLock(GameObject go)
        {
            Command<Command_SwitchLayout>.instance.Show(Layout_Name.Gameplay_Field);
        }

        void OnSwitchLayout(Layout_Name layout)
        {
            // Every layout other than Common_Options hides the panel.
            if (layout == Layout_Name.Common_Options)
            {
                view.Show();
            }
            else
            {
                view.Hide();
            }
        }

        #endregion
        #region Unity API

        void Update()
        {
        }

        #endregion
    }
}

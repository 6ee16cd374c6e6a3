/*
 * Binds the options panel to the stored sound, music and blood settings. OnBind loads
 * Common.Options into the controls and registers change handlers, each of which writes its
 * control's new value back, and OnFree removes the same handlers. The panel shows only for the
 * options layout, and clicking the lock widget returns to the main layout.
 */
using UnityEngine;

namespace MiroLor.BattleTime {
    public class MediatorPanel_Options : Mediator_Panel<ViewPanel_Options> {
        /// <summary>
        /// Time of the last slider click sound, used to throttle it.
        /// </summary>
        float tClip;

        public MediatorPanel_Options() : base() {}

        protected override void OnBind() {
            base.OnBind();

            Common.SwitchLayout.onSwitchLayout += this.OnSwitchLayout;

            if (view.widgetLock) {
                UIEventListener.Get(view.widgetLock).onClick += this.OnClickLock;
            }

            SetDelegate(view.sliderSound, "OnChangeSliderSound");
            SetDelegate(view.sliderMusic, "OnChangeSliderMusic");
            SetDelegate(view.toggleBlood, "OnChangeToggleBlood");

            view.sliderSoundValue = Common.Options.soundVolume.value;
            view.sliderMusicValue = Common.Options.musicVolume.value;
            view.toggleBloodValue = (Common.Options.bloodSwitch.value == 1);
        }

        protected override void OnFree() {
            base.OnFree();

            Common.SwitchLayout.onSwitchLayout -= this.OnSwitchLayout;

            if (view.widgetLock) {
                UIEventListener.Get(view.widgetLock).onClick -= this.OnClickLock;
            }

            DelDelegate(view.sliderSound);
            DelDelegate(view.sliderMusic);
            DelDelegate(view.toggleBlood);
        }

        void OnClickLock(GameObject go) {
            Common.SwitchLayout.ShowMain();
        }

        void OnChangeSliderSound() {
            Common.Options.soundVolume.value = UIProgressBar.current.value;

            // Plays the sound at most once per 0.1 s: changes at 1.00, 1.05 and 1.12 s sound at
            // 1.00 and 1.12.
            if (view.acSlider && (Time.time - tClip) > 0.1f) {
                tClip = Time.time;
                ShadowTools.PlayAudioClip(view.acSlider, 1f, 0f);
            }
        }

        void OnChangeSliderMusic() {
            Common.Options.musicVolume.value = UIProgressBar.current.value;
        }

        void OnChangeToggleBlood() {
            // Stored as 1 or 0, and on load only a value of exactly 1 reads as on.
            Common.Options.bloodSwitch.value = UIToggle.current.value ? 1 : 0;
        }

        void OnSwitchLayout(Layout_Name layout) {
            switch (layout) {
                case Layout_Name.Common_Options:
                    view.Show();
                    break;
                default:
                    view.Hide();
                    break;
            }
        }

        void Update() {}
    }
}

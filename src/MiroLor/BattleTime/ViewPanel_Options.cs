/*
 * Holds the options panel's widgets and the slider click sound. Its setters push values into the
 * header label, the sliders and the toggle when they are assigned.
 */
using UnityEngine;

namespace MiroLor.BattleTime {
    public class ViewPanel_Options : View_Panel<ViewPanel_Options> {
		public UILabel labelHeader;
		public UISlider sliderSound;
		public UISlider sliderMusic;
		public UIToggle toggleBlood;
		public GameObject widgetLock;
		public AudioClip acSlider;

		public ViewPanel_Options() : base() {}

		public string header {
			set {
				if (labelHeader) {
					labelHeader.text = value;
				}
			}
		}

		public float sliderSoundValue {
			set {
				if (sliderSound) {
					// Writes only when the value differs, so reapplying the current value leaves
					// the slider untouched.
					if (sliderSound.value != value) {
						sliderSound.value = value;
					}
				}
			}
		}

		public float sliderMusicValue {
			set {
				if (sliderMusic) {
					if (sliderMusic.value != value) {
						sliderMusic.value = value;
					}
				}
			}
		}

		public bool toggleBloodValue {
			set {
				if (toggleBlood) {
					if (toggleBlood.value != value) {
						toggleBlood.value = value;
					}
				}
			}
		}
    }
}

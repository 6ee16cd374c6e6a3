using UnityEngine;

namespace MiroLor.Blitz.Menu {
	public class ViewLayout_Options : View_Layout<ViewLayout_Options> {

		public UISlider sliderSound;
		public UISlider sliderMusic;
		public AudioClip acSlider;

		// An equal value is not written, so pushing the stored one leaves the slider alone.
		public float sliderSoundValue { set { if(sliderSound && sliderSound.value != value) sliderSound.value = value; } }
		public float sliderMusicValue { set { if(sliderMusic && sliderMusic.value != value) sliderMusic.value = value; } }

	}
}

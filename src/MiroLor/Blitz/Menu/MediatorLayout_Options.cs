using UnityEngine;

namespace MiroLor.Blitz.Menu {
	/// <summary>
	/// The sound and music volumes of Model_Options; the screens that play sound follow them
	/// through its onChange.
	/// </summary>
	public class MediatorLayout_Options : Mediator_Layout<ViewLayout_Options> {

		float _tClip;

		protected override void OnRegister(){
			base.OnRegister();

			view.sliderSoundValue = Common.Options.soundVolume.value;
			view.sliderMusicValue = Common.Options.musicVolume.value;

			if(view.sliderSound) view.sliderSound.onChange.Add(new EventDelegate(this, "OnChangeSliderSound"));
			if(view.sliderMusic) view.sliderMusic.onChange.Add(new EventDelegate(this, "OnChangeSliderMusic"));

			Common.SwitchLayout.Listener += SwitchLayout;
		}

		protected override void OnRemove(){
			base.OnRemove();

			if(view.sliderSound) view.sliderSound.onChange.Clear();
			if(view.sliderMusic) view.sliderMusic.onChange.Clear();

			Common.SwitchLayout.Listener -= SwitchLayout;
		}

		void OnChangeSliderSound() {
			Common.Options.soundVolume.value = UIProgressBar.current.value;

			// The slider ticks at most once per 0.1 s while it is dragged.
			if(view.acSlider && Time.time - _tClip > 0.1f) {
				_tClip = Time.time;
				ShadowTools.PlayAudioClip(view.acSlider, 1f, 0f);
			}
		}

		void OnChangeSliderMusic() {
			Common.Options.musicVolume.value = UIProgressBar.current.value;
		}

		void SwitchLayout(Layout_Name layout) {
			switch(layout) {
				case Layout_Name.Options:
					view.ShowPanelMain();
					break;
				default:
					view.HidePanelMain();
					break;
			}
		}

	}
}

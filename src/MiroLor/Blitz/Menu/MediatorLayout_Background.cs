/*
 * Applies the option volumes on registration and on each options change, and starts the music and
 * panel once, with no layout handling.
 */
using UnityEngine;

namespace MiroLor.Blitz.Menu {
	/// <summary>
	/// The backdrop and the music behind every menu screen.
	/// </summary>
	public class MediatorLayout_Background : Mediator_Layout<ViewLayout_Background> {

		protected override void OnRegister(){
			base.OnRegister();

			Common.Options.onChange += OnChangeOptions;
			OnChangeOptions();

			if(view.audioSourceMusic) view.audioSourceMusic.Play();
			view.ShowPanelMain();
		}

		protected override void OnRemove(){
			base.OnRemove();

			Common.Options.onChange -= OnChangeOptions;
		}

		void OnChangeOptions() {
			if(view.audioSourceMusic) view.audioSourceMusic.volume = Common.Options.musicVolume.value;
			// Sound volume goes to the global AudioListener, so it scales every source, music
			// included.
			AudioListener.volume = Common.Options.soundVolume.value;
		}

	}
}

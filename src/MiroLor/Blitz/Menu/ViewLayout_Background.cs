using UnityEngine;

namespace MiroLor.Blitz.Menu {
	public class ViewLayout_Background : View_Layout<ViewLayout_Background> {

		public AudioSource audioSourceMusic;

		public override void Init() {
			base.Init();

			// The music follows its own volume, while the listener's volume is the sound volume.
			if(audioSourceMusic) audioSourceMusic.ignoreListenerVolume = true;
		}

	}
}

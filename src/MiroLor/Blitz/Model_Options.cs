/*
 * Keeps the music and sound volumes as ClientFData values stored under the keys
 * "Options.VolumeMusic" and "Options.VolumeSound", each defaulting to 1.0. One shared instance is
 * created lazily on first access.
 */
using UnityEngine;

namespace MiroLor.Blitz
{
	public class Model_Options : Model
	{
		public enum Prefs : int
		{
			VolumeMusic,
			VolumeSound,
		}

		private static Model_Options _instance;

		public ClientFData musicVolume;
		public ClientFData soundVolume;

		public Model_Options()
		{
            musicVolume = new ClientFData(this, "Options." + Prefs.VolumeMusic.ToString(), 1.0f);
            soundVolume = new ClientFData(this, "Options." + Prefs.VolumeSound.ToString(), 1.0f);
		}

        public static Model_Options instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Model_Options();
					ShadowDebug.Log("Model_Options::instance was created");
                }
                return _instance;
            }
        }
	}
}

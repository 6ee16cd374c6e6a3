/*
 * Holds the player's options as persisted prefs fields, built once by a lazily created singleton
 * with no JSON to load; every key is "Options." plus a name.
 */
namespace LorvoTix.Shadow
{
	/// <summary>
	/// The player's options, kept on this device: volumes, blood and the connect prompts not to show.
	/// Each field raises its own onChange and the host's.
	/// </summary>
	public class ModelHost_Options : Model
	{
		private static ModelHost_Options _instance;

		public ShadowPrefs.FieldFloat soundVolume;
		public ShadowPrefs.FieldFloat musicVolume;
		public ShadowPrefs.FieldInt bloodSwitch;
		public ShadowPrefs.FieldInt dontShowConnectFacebook;
		public ShadowPrefs.FieldInt dontShowConnectGameCenter;
		public ShadowPrefs.FieldInt dontShowConnectGooglePlayGames;
		public ShadowPrefs.FieldInt dontShowConnectKongregate;

		public ModelHost_Options()
		{
			// Volumes default to 1; the int flags default to 0, except the blood switch, which
			// defaults to 1.
			soundVolume = new ShadowPrefs.FieldFloat(this, "Options.SoundVolume", 1.0f, ShadowPrefs.Field.ChangeType.None);
			musicVolume = new ShadowPrefs.FieldFloat(this, "Options.MusicVolume", 1.0f, ShadowPrefs.Field.ChangeType.None);
			bloodSwitch = Flag("BloodSwitch", 1);
			dontShowConnectFacebook = Flag("DontShowConnectFacebook", 0);
			dontShowConnectGameCenter = Flag("DontShowConnectGameCenter", 0);
			dontShowConnectGooglePlayGames = Flag("DontShowConnectGooglePlayGames", 0);
			dontShowConnectKongregate = Flag("DontShowConnectKongregate", 0);
		}

		/// <summary>
		/// For example, Flag("BloodSwitch", 1) gives an int field under the key
		/// "Options.BloodSwitch" whose default is 1, with the same ChangeType.None as the volumes.
		/// </summary>
		ShadowPrefs.FieldInt Flag(string name, int defaultValue)
		{
			return new ShadowPrefs.FieldInt(this, "Options." + name, defaultValue, ShadowPrefs.Field.ChangeType.None);
		}

		public static ModelHost_Options Instantiate()
		{
			return instance;
		}

		public static ModelHost_Options instance
		{
			get
			{
				// Unlike the JSON-backed hosts, creation is only the constructor, which builds all
				// seven fields at once.
				if (_instance == null) _instance = new ModelHost_Options();
				return _instance;
			}
		}
	}
}

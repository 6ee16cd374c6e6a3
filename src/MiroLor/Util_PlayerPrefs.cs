using LorvoTix.Shadow;

namespace MiroLor
{
	/// <summary>
	/// The MiroLor names of the one prefs store (ShadowPrefs).
	/// </summary>
	public static class Util_PlayerPrefs
	{
		public static void Save() { ShadowPrefs.Save(); }
		public static void DeleteAll() { ShadowPrefs.DeleteAll(); }
	}

	public static class Util_PlayerPrefsMD5
	{
		public static string[] keys
		{
			get { return ShadowPrefs.keys; }
			set { ShadowPrefs.keys = value; }
		}
	}

	/// <summary>
	/// An int kept on the backend too: its changes go to the sync buffers, the last one wins.
	/// </summary>
	public class ServerIData : ShadowPrefs.FieldInt
	{
		/// <summary>
		/// Counts the syncs asked of the backend.
		/// </summary>
		public static int onGetSyncCounter;

		public ServerIData(Model owner, string key, int defaultValue) : base(owner, key, defaultValue, ChangeType.Set) { }
	}

	public class ServerSData : ShadowPrefs.FieldString
	{
		public ServerSData(Model owner, string key, string defaultValue) : base(owner, key, defaultValue, ChangeType.Set) { }
	}

	/// <summary>
	/// Values kept on this device only.
	/// </summary>
	public class ClientIData : ShadowPrefs.FieldInt
	{
		public ClientIData(Model owner, string key, int defaultValue) : base(owner, key, defaultValue, ChangeType.None) { }
	}

	public class ClientSData : ShadowPrefs.FieldString
	{
		public ClientSData(Model owner, string key, string defaultValue) : base(owner, key, defaultValue, ChangeType.None) { }
	}

	public class ClientFData : ShadowPrefs.FieldFloat
	{
		public ClientFData(Model owner, string key, float defaultValue) : base(owner, key, defaultValue, ChangeType.None) { }
	}
}

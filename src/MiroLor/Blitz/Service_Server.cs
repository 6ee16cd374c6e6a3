using System.Collections.Generic;

namespace MiroLor.Blitz
{
	/// <summary>
	/// The LowPoly edition's sync of server data with the backend (IService_GameSparks). syncWait
	/// stays 1 while this device's data has not reached a player yet; syncDone marks a sign-in.
	/// </summary>
	public class Service_Server : Model
	{
		private static Service_Server _instance;

		public ClientIData syncDone;
		public ClientIData syncWait;

		private Service_Server()
		{
			syncDone = new ClientIData(this, "Server.SyncDone", 0);
			syncWait = new ClientIData(this, "Server.SyncWait", 1);
			IService_GameSparks.instance.onSyncedPlayerPrefs += ShadowPrefs.Field.Sync;
			IService_GameSparks.instance.onRecvedPlayerPrefs += ShadowPrefs.Field.Recv;
		}

		public static Service_Server instance
		{
			get
			{
				if (_instance == null) _instance = new Service_Server();
				return _instance;
			}
		}

		/// <summary>
		/// A new player: the device's values become the player's.
		/// </summary>
		public void PutSync()
		{
			ServerIData.onGetSyncCounter++;
			IService_GameSparks.instance.PlayerPrefsSend(ShadowPrefs.Field.AllValues());
		}

		/// <summary>
		/// A known player with data waiting here: both sides merge by each value's rule.
		/// </summary>
		public void UniSync()
		{
			ServerIData.onGetSyncCounter++;
			IService_GameSparks.instance.PlayerPrefsSync(ShadowPrefs.Field.maxValueList, ShadowPrefs.Field.minValueList, ShadowPrefs.Field.setValueList);
		}

		/// <summary>
		/// A known player and nothing waiting here: the player's values come down.
		/// </summary>
		public void GetSync()
		{
			ServerIData.onGetSyncCounter++;
			var none = new Dictionary<string, object>();
			IService_GameSparks.instance.PlayerPrefsSync(none, none, none);
		}
	}
}

using System;

namespace MiroLor.BattleTime
{
	/// <summary>
	/// The progress kept online, under its MiroLor name: the GameSparks backend, signed in by
	/// device.
	/// </summary>
	public class IServiceCloud
	{
		/// <summary>
		/// The backend's user ID after each sign-in.
		/// </summary>
		public Action<string> onAuthenticated;

		public IServiceCloud()
		{
			IService_GameSparks.instance.onAuthenticated += OnAuthenticated;
		}

		public void Authenticate()
		{
			IService_GameSparks.instance.AuthenticateByDeviceID();
		}

		/// <summary>
		/// Every value back to its default, on the device and on the backend, so no later sync
		/// brings the old progress back.
		/// </summary>
		public void DefPlayerPrefs()
		{
			Util_PlayerPrefs.DeleteAll();
			Util_PlayerPrefs.Save();
			IService_GameSparks.instance.PlayerPrefsSend(ShadowPrefs.Field.AllValues());
		}

		void OnAuthenticated(bool result)
		{
			if (result && onAuthenticated != null) onAuthenticated(IService_GameSparks.instance.userID);
		}
	}
}

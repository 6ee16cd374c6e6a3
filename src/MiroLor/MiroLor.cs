using System;
using System.Collections;
using MiroLor.BattleTime;

namespace MiroLor
{
	/// <summary>
	/// The PixelArt edition's services under their MiroLor names, each the LorvoTix service that
	/// does the job, and the internet state that all the edition's scenes share.
	/// </summary>
	public static class MiroLor
	{
		public static Action<bool> applicationFocus;
		public static Action<bool> applicationPause;
		public static Action applicationQuit;
		public static Action<bool> internetStatus;

		public static readonly IServiceAds Ads = new IServiceAds();
		public static readonly IServiceSocial Social = new IServiceSocial();
		public static readonly IServiceCloud Cloud = new IServiceCloud();

		static bool _connected;

		/// <summary>
		/// Runs on every scene's binding; only the first call connects the network signal.
		/// </summary>
		public static void Instance()
		{
			if (_connected) return;
			_connected = true;
			Signaller_NetworkChange.instance.AddListener(online => { if (internetStatus != null) internetStatus(online); });
		}

		public static IEnumerator CheckInternetStatus() { return LorvoTix.BattleTime.ContextView_Common.CheckInternetStatus(); }
		public static bool internetPossiblyAvailable { get { return LorvoTix.BattleTime.ContextView_Common.internetPossiblyAvailable; } }

		public static IServiceLocalization_Local Local { get { return IServiceLocalization_Local.instance; } }
		public static IService_Unity Store { get { return IService_Unity.instance; } }
		public static ModelHost_Products Products { get { return ModelHost_Products.instance; } }
		public static ModelHost_Awards Awards { get { return ModelHost_Awards.instance; } }
	}
}

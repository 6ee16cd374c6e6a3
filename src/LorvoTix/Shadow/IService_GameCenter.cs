/*
 * Defines the shared state and calls of a game center service, reached through one lazily created
 * instance. Subclasses implement the abstract operations, set the status flags through protected
 * setters, and report results through the two callbacks. GenerateIVS reports its outcome through
 * the delegates declared at the end.
 */
using UnityEngine;

namespace LorvoTix.Shadow
{
	public abstract class IService_GameCenter
	{
		/// <summary>
		/// Both callbacks default to empty lambdas, so they can be invoked even when no one has
		/// subscribed.
		/// </summary>
		public System.Action<bool, bool> onInitialized = (a, b) => {};
		public System.Action<bool> onAuthenticated = (a) => {};
		
		protected IService_GameCenter()
		{
			isInitialized = false;
			isAuthenticated = false;
			isAuthenticationProcess = false;

			isLogged = false;
			
			ShadowDebug.Log("IService_GameCenter::Instantiate");
		}
		
		private static IService_GameCenter _instance;
		public static IService_GameCenter Instantiate()
		{
			return instance;
		}
		
		public static IService_GameCenter instance
		{
			get 
			{
				// The first read creates a Service_GameCenterFake. Later reads, and Instantiate,
				// return that same object.
				if (_instance == null) 
				{
					_instance = new Service_GameCenterFake();
				}
				
				return _instance;
			}
		}
		
		public bool isInitialized
		{
			get;
			protected set;
		}

		public bool isAuthenticated
		{
			get;
			protected set;
		}
		
		public bool isAuthenticationProcess
		{
			get;
			protected set;
		}

		public bool isLogged
		{
			get;
			protected set;
		}

		public abstract string userID { get; }
		public abstract string userName { get; }
		public abstract Texture2D userImage { get; }
		
		public abstract void Initialize();
		public abstract void Authenticate();
		public abstract void ReportProgress(string achievementID, double progress);
		public abstract void ResetAllAchievements();
		public abstract void ReportScore(string leaderboardID, long score);
		public abstract void ShowAchievementsUI();
		public abstract void ShowLeaderboardUI();
		/// <summary>
		/// No value is returned. The outcome arrives through onSucceeded, with key URL, timestamp,
		/// signature, salt, player ID and bundle ID, or through onFailed with a reason string.
		/// </summary>
		public abstract void GenerateIVS(OnSucceededIVS onSucceeded, OnFailedIVS onFailed);
		public delegate void OnFailedIVS(string reason);
		public delegate void OnSucceededIVS(string publicKeyUrl, ulong timestamp, string signature, string salt, string playerID, string bundleID);
	}
}

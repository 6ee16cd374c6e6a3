/*
 * Defines the shared state and calls of an achievements and leaderboard service, reached through
 * one lazily created instance. Subclasses implement the abstract operations, update the four
 * status flags through their protected setters, and report results through onInitialized and
 * onAuthenticated.
 */
using UnityEngine;

namespace LorvoTix.Shadow
{
	public abstract class IService_AmazonGameCircle
	{
		/// <summary>
		/// Both callbacks start as empty lambdas, so they can be invoked without a null check; +=
		/// keeps earlier handlers, while = replaces them.
		/// </summary>
		public System.Action<bool, bool> onInitialized = (a, b) => {};
		public System.Action<bool> onAuthenticated = (a) => {};

		protected IService_AmazonGameCircle()
		{
			isInitialized = false;
			isAuthenticated = false;
			isAuthenticationProcess = false;
			
			isLogged = false;
			
			ShadowDebug.Log("IService_AmazonGameCircle::Instantiate");
		}
		
		private static IService_AmazonGameCircle _instance;
		public static IService_AmazonGameCircle Instantiate()
		{
			return instance;
		}
		
		public static IService_AmazonGameCircle instance
		{
			get
			{
				// The first access creates a Service_AmazonGameCircleFake, and every later call,
				// including Instantiate, returns that same object.
				if (_instance == null)
				{
					_instance = new Service_AmazonGameCircleFake();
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
		
		public abstract string accessToken { get; }
		
		public abstract Texture2D userImage { get; }
		
		public abstract void Initialize();
		public abstract void Authenticate();
		public abstract void ReportProgress(string achievementID, double progress);
		public abstract void ResetAllAchievements();
		public abstract void ReportScore(string leaderboardID, long score);
		public abstract void ShowAchievementsUI();
		public abstract void ShowLeaderboardUI();
	}
}

/*
 * Holds the one Google Play Games service. Its instance property creates a
 * Service_GooglePlayGamesFake on first use. Subclasses implement the abstract sign-in, achievement
 * and leaderboard calls and set the two status flags.
 */
namespace LorvoTix.Shadow
{
	/// <summary>
	/// Abstract base for Google Play Games (the surface of IService_GameCenter), exposed as a lazily
	/// created singleton.
	/// </summary>
	public abstract class IService_GooglePlayGames
	{
		/// <summary>
		/// Both events start as empty lambdas, so raising them with no subscriber does not throw.
		/// </summary>
		public System.Action<bool, bool> onInitialized = (a, b) => {};
		public System.Action<bool> onAuthenticated = (a) => {};

		protected IService_GooglePlayGames()
		{
			isInitialized = false;
			isAuthenticated = false;

			ShadowDebug.Log("IService_GooglePlayGames::Instantiate");
		}

		private static IService_GooglePlayGames _instance;
		public static IService_GooglePlayGames Instantiate()
		{
			return instance;
		}

		public static IService_GooglePlayGames instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new Service_GooglePlayGamesFake();
				}

				return _instance;
			}
		}

		/// <summary>
		/// Only subclasses can change these flags, and the constructor starts both as false.
		/// </summary>
		public bool isInitialized { get; protected set; }
		public bool isAuthenticated { get; protected set; }

		public abstract string userID { get; }

		public abstract void Initialize();
		public abstract void Authenticate();
		public abstract void ReportProgress(string achievementID, double progress);
		public abstract void ShowAchievementsUI();
		public abstract void ShowLeaderboardUI();
	}
}

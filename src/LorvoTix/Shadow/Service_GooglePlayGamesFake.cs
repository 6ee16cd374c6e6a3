/*
 * Stands in for the Google Play Games service: each call only logs a warning through ShadowDebug
 * and changes no state, so callers can run without the real service.
 */
namespace LorvoTix.Shadow {
	/// <summary>
	/// Service_GooglePlayGamesFake - Implements IService_GooglePlayGames by doing nothing.
	/// </summary>
	public class Service_GooglePlayGamesFake : IService_GooglePlayGames
	{
		public Service_GooglePlayGamesFake()
		{
		}

		public override void Initialize()
		{
			ShadowDebug.LogWarning("Service_GooglePlayGamesFake::Initialize => wasn't called");
		}

		public override void Authenticate()
		{
			ShadowDebug.LogWarning("Service_GooglePlayGamesFake::Authenticate => wasn't called");
		}

		/// <summary>
		/// Both arguments are ignored, and no progress is recorded anywhere.
		/// </summary>
		public override void ReportProgress(string achievementID, double progress)
		{
			ShadowDebug.LogWarning("Service_GooglePlayGamesFake::ReportProgress => wasn't called");
		}

		public override void ShowAchievementsUI()
		{
			ShadowDebug.LogWarning("Service_GooglePlayGamesFake::ShowAchievementsUI => wasn't called");
		}

		public override void ShowLeaderboardUI()
		{
			ShadowDebug.LogWarning("Service_GooglePlayGamesFake::ShowLeaderboardUI => wasn't called");
		}

		/// <summary>
		/// A fixed, non-null text that is the same whether or not Authenticate was called.
		/// </summary>
		public override string userID { get { return "undefine"; } }
	}
}

namespace MiroLor.BattleTime
{
	/// <summary>
	/// The game center under its MiroLor name: Google Play Games, the one the navigator offers.
	/// </summary>
	public class IServiceSocial
	{
		public bool isAuthenticated { get { return IService_GooglePlayGames.instance.isAuthenticated; } }

		public void ShowAchievementsUI() { IService_GooglePlayGames.instance.ShowAchievementsUI(); }
		public void ShowLeaderboardUI() { IService_GooglePlayGames.instance.ShowLeaderboardUI(); }

		/// <summary>
		/// The progress lives in the prefs and on the backend; the service keeps only achievements.
		/// </summary>
		public void ResetProgress() { IService_GooglePlayGames.instance.ResetAllAchievements(); }

		/// <summary>
		/// Saved games are kept by the backend (Cloud), so the service has no picker of its own.
		/// </summary>
		public void ShowSelectSavedGameUI() { }
	}
}

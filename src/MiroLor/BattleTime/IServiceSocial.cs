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
		/// The service only shows the achievements the awards report, and the awards are reset with
		/// the prefs, so it holds nothing more to reset.
		/// </summary>
		public void ResetProgress() { }

		/// <summary>
		/// Saved games are kept by the backend (Cloud), so the service has no picker of its own.
		/// </summary>
		public void ShowSelectSavedGameUI() { }
	}
}

/*
 * Placeholder for the Amazon GameCircle service that does nothing: each identity getter returns
 * the string "undefine", userImage returns null, and each method only logs a warning. No callbacks
 * are invoked, so callers relying on this class get no result from Initialize or Authenticate.
 */
using UnityEngine;


namespace LorvoTix.Shadow {
	public class Service_AmazonGameCircleFake : IService_AmazonGameCircle
	{
		//---------------------------------------
		public override string userID {
			get { return "undefine"; }
		}
		public override string userName {
			get { return "undefine"; }
		}
		public override string accessToken {
			get { return "undefine"; }
		}
		public override Texture2D userImage {
			// Callers must handle a null texture, since no image is ever supplied.
			get { return null; }
		}
		//---------------------------------------
		public override void Initialize()
		{
			// The warning text is the only trace of the call.
			ShadowDebug.LogWarning("Service_AmazonGameCircleFake::Initialize => wasn't called");
		}
		public override void Authenticate()
		{
			ShadowDebug.LogWarning("Service_AmazonGameCircleFake::Authenticate => wasn't called");
		}
		public override void ReportProgress(string achievementID, double progress)
		{
			ShadowDebug.LogWarning("Service_AmazonGameCircleFake::ReportProgress => wasn't called");
		}
		public override void ResetAllAchievements()
		{
			ShadowDebug.LogWarning("Service_AmazonGameCircleFake::ResetAllAchievements => wasn't called");
		}
		public override void ReportScore(string leaderboardID, long score)
		{
			ShadowDebug.LogWarning("Service_AmazonGameCircleFake::ReportScore => wasn't called");
		}
		public override void ShowAchievementsUI()
		{
			ShadowDebug.LogWarning("Service_AmazonGameCircleFake::ShowAchievementsUI => wasn't called");
		}
		public override void ShowLeaderboardUI()
		{
			ShadowDebug.LogWarning("Service_AmazonGameCircleFake::ShowLeaderboardUI => wasn't called");
		}
	}
}

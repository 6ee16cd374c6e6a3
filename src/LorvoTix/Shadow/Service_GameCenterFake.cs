#pragma warning disable 0414

using UnityEngine;

namespace LorvoTix.Shadow {
	/// <summary>
	/// Service_GameCenterFake - Implements IService_GameCenter by doing nothing.
	/// </summary>
	public class Service_GameCenterFake : IService_GameCenter
	{

		#if !UNITY_IOS

		//================================================================================
		//   CONSTRUCTORS
		//================================================================================

		public Service_GameCenterFake()
		{

		}


		//================================================================================
		//   METHODS
		//================================================================================

		// Members

		public override void Initialize()
		{
			ShadowDebug.LogWarning("Service_GameCenterFake::Initialize => wasn't called");
		}

		public override void Authenticate()
		{
			ShadowDebug.LogWarning("Service_GameCenterFake::Authenticate => wasn't called");
		}

		public override void ReportProgress(string achievementID, double progress)
		{
			ShadowDebug.LogWarning("Service_GameCenterFake::ReportProgress => wasn't called");
		}

		public override void ResetAllAchievements()
		{
			ShadowDebug.LogWarning("Service_GameCenterFake::ResetAllAchievements => wasn't called");
		}

		public override void ReportScore(string leaderboardID, long score)
		{
			ShadowDebug.LogWarning("Service_GameCenterFake::ReportScore => wasn't called");
		}

		public override void ShowAchievementsUI()
		{
			ShadowDebug.LogWarning("Service_GameCenterFake::ShowAchievementsUI => wasn't called");
		}

		public override void ShowLeaderboardUI()
		{
			ShadowDebug.LogWarning("Service_GameCenterFake::ShowLeaderboardUI => wasn't called");
		}

		public override void GenerateIVS(OnSucceededIVS onSucceeded, OnFailedIVS onFailed)
		{
			ShadowDebug.LogWarning("Service_GameCenterFake::GenerateIVS => wasn't called");
		}

		// Properties

		public override string userID {
			get {
				return "undefine";
			}
		}

		public override string userName {
			get {
				return "undefine";
			}
		}

		public override Texture2D userImage {
			get {
				return null;
			}
		}

		#endif

	}
}

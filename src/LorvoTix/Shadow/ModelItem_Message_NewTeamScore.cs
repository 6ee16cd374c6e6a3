/*
 * Carries a team's new leaderboard score and renders it through localized templates keyed by the
 * leaderboard short code. That short code's setter may also fill partition, which the header
 * passes as its only argument.
 */
using UnityEngine;

namespace LorvoTix.Shadow
{
	public class ModelItem_Message_NewTeamScore: ModelItem_Message
	{
		public string 		leaderboardName;
		private string		_leaderboardShortCode;
		public string       youTeamID;
		public string		youTeamName;
		public long			youValue;
		public long			youRank;
		public string 		partition;
		
		public ModelItem_Message_NewTeamScore() {}
		
		public string leaderboardShortCode
		{
			get { return _leaderboardShortCode; }
			set
			{
				// For "TEAMS.W.ASIA", three parts give short code "TEAMS" and partition "ASIA".
				// Any other count of parts stores the value unchanged and leaves partition alone.
				string[] parts = value.Split('.');
				
				if (parts.Length == 3)
				{
					_leaderboardShortCode = parts[0];
					partition = parts[2];
				}
				else
				{
					_leaderboardShortCode = value;
				}
			}
		}

		public override string headerText { get{ return string.IsNullOrEmpty(partition) ? ShadowTools.TryFormat(IServiceLocalization_Local.instance.Get("Message_Header_NewTeamScore_" + leaderboardShortCode)) : ShadowTools.TryFormat(IServiceLocalization_Local.instance.Get("Message_Header_NewTeamScore_" + leaderboardShortCode), partition); } }
		/// <summary>
		/// youRank fills {0} and youValue fills {1}.
		/// </summary>
		public override string descriptionText { get{ return ShadowTools.TryFormat(IServiceLocalization_Local.instance.Get("Message_Description_NewTeamScore_" + leaderboardShortCode), youRank, youValue); } }
	}
}

/*
 * Carries a rank change between the local team ("you") and another team ("them") and renders it as
 * localized text. The short code setter may also fill partition, which the header formats as {0}.
 */
using UnityEngine;

namespace LorvoTix.Shadow
{
	public class ModelItem_Message_TeamRankChanged: ModelItem_Message
	{
		public string 		leaderboardName;
		private string		_leaderboardShortCode;
		public string		youTeamID;
		public string		youTeamName;
		public long			youValue;
		public long			youRank;
		public string		themTeamID;
		public string		themTeamName;
		public long			themValue;
		public long			themRank;
		public string 		partition;
		
		public ModelItem_Message_TeamRankChanged() {}
		
		public string leaderboardShortCode
		{
			get { return _leaderboardShortCode; }
			set
			{
				// Exactly three dot-separated parts, as in "CLANS.Q.EU", store "CLANS" and set
				// partition to "EU". Any other shape is stored whole, and partition is left
				// untouched.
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

		public override string headerText { get{ return string.IsNullOrEmpty(partition) ? ShadowTools.TryFormat(IServiceLocalization_Local.instance.Get("Message_Header_TeamRankChanged_" + leaderboardShortCode)) : ShadowTools.TryFormat(IServiceLocalization_Local.instance.Get("Message_Header_TeamRankChanged_" + leaderboardShortCode), partition); } }
		/// <summary>
		/// Team names, not player short names, fill {0} and {1}, and the two values fill {2} and
		/// {3}.
		/// </summary>
		public override string descriptionText	{ get{ return ShadowTools.TryFormat(IServiceLocalization_Local.instance.Get("Message_Description_TeamRankChanged_" + leaderboardShortCode), youTeamName, themTeamName, youValue, themValue); } }
	}
}

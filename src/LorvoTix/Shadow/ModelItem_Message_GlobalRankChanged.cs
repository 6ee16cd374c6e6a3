/*
 * Carries a global leaderboard rank change between the local player ("you") and another player
 * ("them") and renders it as localized text. Setting leaderboardShortCode may also set partition,
 * which the header uses. FromJSON derives the short names that the description shows.
 */
using UnityEngine;

namespace LorvoTix.Shadow
{
	public class ModelItem_Message_GlobalRankChanged: ModelItem_Message
	{
		public string 		leaderboardName;
		private string		_leaderboardShortCode;
		public string       youUserID;
		public string		youUserName;
		public string 		youUserShortName;
		public long			youValue;
		public long			youRank;
		public string       themUserID;
		public string		themUserName;
		public string 		themUserShortName;
		public long			themValue;
		public long			themRank;
		public string 		partition;
		
		public ModelItem_Message_GlobalRankChanged() {}

		public string leaderboardShortCode
		{
			get { return _leaderboardShortCode; }
			// A value with exactly three dot-separated parts, such as "TOP.X.EU", gives short code
			// "TOP" and partition "EU", and the middle part is dropped. Any other value is stored
			// whole, and partition is left as it was.
			set
			{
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

		/// <summary>
		/// The template key ends in the short code. Partition fills {0} only when it is non-empty.
		/// </summary>
		public override string headerText { get{ return string.IsNullOrEmpty(partition) ? ShadowTools.TryFormat(IServiceLocalization_Local.instance.Get("Message_Header_GlobalRankChanged_" + leaderboardShortCode)) : ShadowTools.TryFormat(IServiceLocalization_Local.instance.Get("Message_Header_GlobalRankChanged_" + leaderboardShortCode), partition); } }
		public override string descriptionText	{ get{ return ShadowTools.TryFormat(IServiceLocalization_Local.instance.Get("Message_Description_GlobalRankChanged_" + leaderboardShortCode), youUserShortName, themUserShortName, youValue, themValue); } }
			
		public override void FromJSON(ShadowJSON jo)
		{
			base.FromJSON (jo);
			// This runs after base.FromJSON, so the short names are built from whatever full names
			// are set at that point.
			youUserShortName = ShadowTools.PlayerFullNameToShortName(youUserName);
			themUserShortName = ShadowTools.PlayerFullNameToShortName(themUserName);
		}
	}
}

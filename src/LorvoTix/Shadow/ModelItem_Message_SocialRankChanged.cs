/*
 * Carries a rank change among social connections between the local player ("you") and another
 * player ("them") and renders it as localized text. The short code setter may fill partition,
 * which the header uses. FromJSON adds nothing beyond the base parse.
 */
using UnityEngine;

namespace LorvoTix.Shadow
{
	public class ModelItem_Message_SocialRankChanged: ModelItem_Message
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
		
		public ModelItem_Message_SocialRankChanged() {}
		
		public string leaderboardShortCode
		{
			get { return _leaderboardShortCode; }
			set
			{
				// "FRIENDS.D.EU" gives code "FRIENDS" and partition "EU", and the middle part is
				// dropped. A value with two or four parts is stored as given, and partition is
				// kept.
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
		/// The header key ends in leaderboardShortCode. Partition becomes {0} only when it is
		/// non-empty.
		/// </summary>
		public override string headerText { get{ return string.IsNullOrEmpty(partition) ? ShadowTools.TryFormat(IServiceLocalization_Local.instance.Get("Message_Header_SocialRankChanged_" + leaderboardShortCode)) : ShadowTools.TryFormat(IServiceLocalization_Local.instance.Get("Message_Header_SocialRankChanged_" + leaderboardShortCode), partition); } }
		/// <summary>
		/// The two short names fill {0} and {1}, then the two values fill {2} and {3}.
		/// </summary>
		public override string descriptionText	{ get{ return ShadowTools.TryFormat(IServiceLocalization_Local.instance.Get("Message_Description_SocialRankChanged_" + leaderboardShortCode), youUserShortName, themUserShortName, youValue, themValue); } }

		public override string iconName { get{ return "Icon_Yellow_Message_SocialRankChanged"; } }

		public override void FromJSON(ShadowJSON jo)
		{
			base.FromJSON (jo);
		}
	}
}

/*
 * Carries the local player's new high score on a leaderboard and renders it through localized
 * templates chosen by the leaderboard short code. Setting that short code may also fill partition,
 * which changes how the header is formatted.
 */
using UnityEngine;

namespace LorvoTix.Shadow
{
	public class ModelItem_Message_NewHighScore: ModelItem_Message
	{
		public string 		leaderboardName;
		private string		_leaderboardShortCode;
		public string       youUserID;
		public string		youUserName;
		public string 		youUserShortName;
		public long			youValue;
		public long			youRank;
		public string 		partition;
		
		public ModelItem_Message_NewHighScore() {}

		public string leaderboardShortCode
		{
			get { return _leaderboardShortCode; }
			set
			{
				// Only a value with exactly three parts is split: "BEST.M.US" stores "BEST" and
				// sets partition to "US". A value like "BEST.M" is kept whole, and partition is
				// left unchanged.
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
		/// An empty partition means the header template gets no arguments.
		/// </summary>
		public override string headerText { get{ return string.IsNullOrEmpty(partition) ? ShadowTools.TryFormat(IServiceLocalization_Local.instance.Get("Message_Header_NewHighScore_" + leaderboardShortCode)) : ShadowTools.TryFormat(IServiceLocalization_Local.instance.Get("Message_Header_NewHighScore_" + leaderboardShortCode), partition); } }
		/// <summary>
		/// youRank fills {0} and youValue fills {1}; the rank comes first.
		/// </summary>
		public override string descriptionText	{ get{ return ShadowTools.TryFormat(IServiceLocalization_Local.instance.Get("Message_Description_NewHighScore_" + leaderboardShortCode), youRank, youValue); } }
		
		public override string iconName { get{ return "Icon_Yellow_Message_NewHighScore"; } }
		
		public override void FromJSON(ShadowJSON jo)
		{
			base.FromJSON (jo);
		}
	}
}

/*
 * Fills a leaderboard row's rank, short player name and score labels from its model in OnChange,
 * leaving any unassigned label untouched.
 */
using LorvoTix.Shadow;

namespace LorvoTix.BattleTime.Campaign
{
	/// <summary>
	/// One leaderboard row: rank, player and score.
	/// </summary>
	public class Item_Leader : Item<ModelItem_Leader>
	{
		public UILabel labelRank;
		public UILabel labelName;
		public UILabel labelScore;

		protected override void OnChange()
		{
			base.OnChange();
			if (labelRank) { labelRank.text = _model.rank.ToString(); }
			if (labelName) { labelName.text = ShadowTools.PlayerFullNameToShortName(_model.userName); }
			if (labelScore) { labelScore.text = _model.score.ToString(); }
		}
	}
}

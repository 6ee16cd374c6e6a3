/*
 * Builds a leaderboard row from JSON: fields are filled by key, SCORE is parsed as an
 * invariant-culture double and truncated to long, and the ID and name come from userId and
 * userName.
 */
namespace LorvoTix.Shadow
{
	/// <summary>
	/// One leaderboard row: rank, player and score.
	/// </summary>
	public class ModelItem_Leader : ModelItem<ModelItem_Leader>
	{
		public int rank;
		public string userId;
		public string userName;
		public long score;

		public ModelItem_Leader() {}

		public override void FromJSON(ShadowJSON jo)
		{
			ModelItem_Message.FillByName(this, jo);
			score = jo["SCORE"] ? (long)double.Parse(jo["SCORE"].ToString(), System.Globalization.CultureInfo.InvariantCulture) : 0;
			ID = userId;
			name = userName;
		}
	}
}

/*
 * Fills public fields such as displayName from backend JSON by key name, then takes the ID from
 * "id" and the name from displayName.
 */
namespace LorvoTix.Shadow
{
	/// <summary>
	/// A friend on the backend.
	/// </summary>
	public class ModelItem_GameSparksFriend : ModelItem<ModelItem_GameSparksFriend>
	{
		public string displayName;

		public ModelItem_GameSparksFriend() {}

		public override void FromJSON(ShadowJSON jo)
		{
			ModelItem_Message.FillByName(this, jo);
			ID = jo["id"] ? jo["id"].str : null;
			name = displayName;
		}
	}
}

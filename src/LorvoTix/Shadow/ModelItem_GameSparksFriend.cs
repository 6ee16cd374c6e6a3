namespace LorvoTix.Shadow
{
	/// <summary>
	/// A friend on the backend, with the Facebook account linked to it if any.
	/// </summary>
	public class ModelItem_GameSparksFriend : ModelItem<ModelItem_GameSparksFriend>
	{
		public string displayName;
		public string FBID;

		public ModelItem_GameSparksFriend() {}

		public override void FromJSON(ShadowJSON jo)
		{
			ModelItem_Message.FillByName(this, jo);
			ID = jo["id"] ? jo["id"].str : null;
			name = displayName;
			FBID = jo["externalIds"] && jo["externalIds"]["FB"] ? jo["externalIds"]["FB"].str : null;
		}
	}
}

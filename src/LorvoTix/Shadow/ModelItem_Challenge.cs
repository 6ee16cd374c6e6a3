namespace LorvoTix.Shadow
{
	/// <summary>
	/// A challenge the player sent or received (a "FriendInvite" one is a friend request).
	/// </summary>
	public class ModelItem_Challenge : ModelItem<ModelItem_Challenge>
	{
		public string challengeShortCode;

		public ModelItem_Challenge() {}

		public override void FromJSON(ShadowJSON jo)
		{
			ModelItem_Message.FillByName(this, jo);
			ID = jo["challengeId"] ? jo["challengeId"].str : null;
			name = challengeShortCode;
		}
	}
}

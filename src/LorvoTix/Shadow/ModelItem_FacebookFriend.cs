namespace LorvoTix.Shadow
{
	/// <summary>
	/// A Facebook friend: the Facebook user ID and name.
	/// </summary>
	public class ModelItem_FacebookFriend : ModelItem<ModelItem_FacebookFriend>
	{
		public string socialID
		{
			get { return ID; }
			set { ID = value; }
		}
		public string socialName
		{
			get { return name; }
			set { name = value; }
		}

		public ModelItem_FacebookFriend() {}
	}
}

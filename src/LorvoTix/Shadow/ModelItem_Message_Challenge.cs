namespace LorvoTix.Shadow
{
	/// <summary>
	/// Base of the challenge messages: who challenged whom, in which challenge, with what values.
	/// </summary>
	public class ModelItem_Message_Challenge : ModelItem_Message
	{
		public string		challengeShortCode;
		public string		partition;
		public string		challengerName;
		public string		challengerShortName;
		public long			challengerValue;
		public string		challengedName;
		public string		challengedShortName;
		public long			challengedValue;

		public ModelItem_Message_Challenge() {}

		public override void FromJSON(ShadowJSON jo)
		{
			base.FromJSON(jo);
			challengerShortName = ShadowTools.PlayerFullNameToShortName(challengerName);
			challengedShortName = ShadowTools.PlayerFullNameToShortName(challengedName);
		}
	}
}

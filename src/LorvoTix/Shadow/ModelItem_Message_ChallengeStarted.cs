/*
 * Produces the header, description and icon for a started-challenge message. The localized
 * templates are picked by appending challengeShortCode to a fixed key prefix.
 */
namespace LorvoTix.Shadow
{
	public class ModelItem_Message_ChallengeStarted: ModelItem_Message_Challenge
	{
		public ModelItem_Message_ChallengeStarted() {}

		/// <summary>
		/// A null or empty partition formats the header without arguments; otherwise partition is
		/// passed as {0}.
		/// </summary>
		public override string headerText { get{ return string.IsNullOrEmpty(partition) ? ShadowTools.TryFormat(IServiceLocalization_Local.instance.Get("Message_Header_ChallengeStarted_" + challengeShortCode)) : ShadowTools.TryFormat(IServiceLocalization_Local.instance.Get("Message_Header_ChallengeStarted_" + challengeShortCode), partition); } }
		/// <summary>
		/// The two short names, then the two values, fill {0} to {3}.
		/// </summary>
		public override string descriptionText { get{ return ShadowTools.TryFormat(IServiceLocalization_Local.instance.Get("Message_Description_ChallengeStarted_" + challengeShortCode), challengerShortName, challengedShortName, challengerValue, challengedValue); } }

		public override string iconName { get{ return "Icon_Yellow_Message_ChallengeStarted"; } }
	}
}

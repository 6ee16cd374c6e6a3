/*
 * Produces the header and description for a withdrawn-challenge message from localized templates
 * keyed by challengeShortCode.
 */
namespace LorvoTix.Shadow
{
	public class ModelItem_Message_ChallengeWithdrawn: ModelItem_Message_Challenge
	{
		public ModelItem_Message_ChallengeWithdrawn() {}

		/// <summary>
		/// Partition is passed as {0} only when it is non-empty; otherwise the header template is
		/// formatted with no arguments.
		/// </summary>
		public override string headerText { get{ return string.IsNullOrEmpty(partition) ? ShadowTools.TryFormat(IServiceLocalization_Local.instance.Get("Message_Header_ChallengeWithdrawn_" + challengeShortCode)) : ShadowTools.TryFormat(IServiceLocalization_Local.instance.Get("Message_Header_ChallengeWithdrawn_" + challengeShortCode), partition); } }
		/// <summary>
		/// Challenger and challenged short names, then their values, fill {0} to {3}.
		/// </summary>
		public override string descriptionText { get{ return ShadowTools.TryFormat(IServiceLocalization_Local.instance.Get("Message_Description_ChallengeWithdrawn_" + challengeShortCode), challengerShortName, challengedShortName, challengerValue, challengedValue); } }
	}
}

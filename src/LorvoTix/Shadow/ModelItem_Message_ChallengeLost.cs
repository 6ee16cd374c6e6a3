/*
 * Produces the header, description and icon for a lost-challenge message, using localized
 * templates chosen by challengeShortCode.
 */
namespace LorvoTix.Shadow
{
	public class ModelItem_Message_ChallengeLost: ModelItem_Message_Challenge
	{
		public ModelItem_Message_ChallengeLost() {}

		/// <summary>
		/// For example, code "RACE" reads "Message_Header_ChallengeLost_RACE". Partition fills {0}
		/// only when it is non-empty.
		/// </summary>
		public override string headerText { get{ return string.IsNullOrEmpty(partition) ? ShadowTools.TryFormat(IServiceLocalization_Local.instance.Get("Message_Header_ChallengeLost_" + challengeShortCode)) : ShadowTools.TryFormat(IServiceLocalization_Local.instance.Get("Message_Header_ChallengeLost_" + challengeShortCode), partition); } }
		/// <summary>
		/// The four arguments fill {0} to {3} in this order: challenger name, challenged name,
		/// challenger value, challenged value.
		/// </summary>
		public override string descriptionText { get{ return ShadowTools.TryFormat(IServiceLocalization_Local.instance.Get("Message_Description_ChallengeLost_" + challengeShortCode), challengerShortName, challengedShortName, challengerValue, challengedValue); } }

		public override string iconName { get{ return "Icon_Yellow_Message_ChallengeLost"; } }
	}
}

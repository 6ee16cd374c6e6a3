/*
 * Formats a match-found notice. Both headerText and descriptionText look up the
 * Message_Header_MatchFound template and pass matchShortCode as {0}.
 */
using UnityEngine;

namespace LorvoTix.Shadow
{
	public class ModelItem_Message_MatchFound : ModelItem_Message
	{
		public string		matchShortCode;

		public ModelItem_Message_MatchFound() {}
		
		public override string headerText { get{ return ShadowTools.TryFormat(IServiceLocalization_Local.instance.Get("Message_Header_MatchFound"), matchShortCode); } }
		public override string descriptionText { get{ return ShadowTools.TryFormat(IServiceLocalization_Local.instance.Get("Message_Header_MatchFound"), matchShortCode); } }
	}
}

/*
 * Carries a message from a friend and renders it with fixed localized templates. senderName fills
 * {0} of the header, and senderName and message fill {0} and {1} of the description.
 */
using UnityEngine;

namespace LorvoTix.Shadow
{
	public class ModelItem_Message_Friend: ModelItem_Message
	{
		public string		senderID;
		public string 		senderName;
		public string		message;

		public ModelItem_Message_Friend() {}
		
		public override string headerText { get{ return ShadowTools.TryFormat(IServiceLocalization_Local.instance.Get("Message_Header_Friend"), senderName); } }
		public override string descriptionText { get{ return ShadowTools.TryFormat(IServiceLocalization_Local.instance.Get("Message_Description_Friend"), senderName, message); } }
	}
}

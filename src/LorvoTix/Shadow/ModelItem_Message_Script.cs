using UnityEngine;

namespace LorvoTix.Shadow
{
	public class ModelItem_Message_Script: ModelItem_Message
	{
		public string 		extCode;

		public ModelItem_Message_Script() {}

		/// <summary>
		/// The key is suffixed with extCode, so each script code needs its own entries. summary fills
		/// {0}.
		/// </summary>
		public override string headerText { get{ return ShadowTools.TryFormat(IServiceLocalization_Local.instance.Get("Message_Header_Script_" + extCode), summary); } }
		public override string descriptionText { get{ return ShadowTools.TryFormat(IServiceLocalization_Local.instance.Get("Message_Description_Script_" + extCode), summary); } }
	}
}

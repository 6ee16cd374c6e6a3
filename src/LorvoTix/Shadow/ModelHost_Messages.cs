namespace LorvoTix.Shadow
{
	/// <summary>
	/// The backend messages on show, filed by Command_ReceivedMessage.
	/// </summary>
	public class ModelHost_Messages : ModelHost<ModelHost_Messages, ModelItem_Message> { }
}

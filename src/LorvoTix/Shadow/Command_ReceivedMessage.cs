namespace LorvoTix.Shadow
{
	/// <summary>
	/// Files each message the backend delivers or lists into ModelHost_Messages.
	/// </summary>
	public class Command_ReceivedMessage : Command<Command_ReceivedMessage>
	{
		protected override void OnInstance()
		{
			IService_GameSparks.instance.onReceivedMessage += Execute;
			IService_GameSparks.instance.onReceivedMessageList += Execute;
		}

		public void Execute(ModelItem_Message message)
		{
			ModelHost_Messages.instance.Add(message);
		}

		public void Execute()
		{
			foreach (var message in IService_GameSparks.instance.messageList) Execute(message);
		}
	}
}

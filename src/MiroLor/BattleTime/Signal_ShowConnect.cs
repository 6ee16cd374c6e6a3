namespace MiroLor.BattleTime
{
	/// <summary>
	/// Opens the DialogBox as a connect prompt for a sign-in service: its icon and the sprite of the
	/// connect button; the answers are Connect, Reject and DontShow.
	/// </summary>
	public class Signal_ShowConnect : Signal<string, string>
	{
		private static Signal_ShowConnect _instance;

		public static Signal_ShowConnect instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new Signal_ShowConnect();
					ShadowDebug.Log("Signal_ShowConnect::instance was created");
				}
				return _instance;
			}
		}
	}
}

namespace MiroLor.BattleTime
{
	/// <summary>
	/// Opens the DialogBox with the content set in ModelHost_Dialogs; the bools show the accept,
	/// reject and verify buttons.
	/// </summary>
	public class Signal_ShowDialog : Signal<bool, bool, bool>
	{
		private static Signal_ShowDialog _instance;

		public static Signal_ShowDialog instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new Signal_ShowDialog();
					ShadowDebug.Log("Signal_ShowDialog::instance was created");
				}
				return _instance;
			}
		}
	}
}

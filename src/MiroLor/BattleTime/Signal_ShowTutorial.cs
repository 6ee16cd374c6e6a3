namespace MiroLor.BattleTime
{
	/// <summary>
	/// Shows a tutorial on the tutorial panel.
	/// </summary>
	public class Signal_ShowTutorial : Signal<ModelItem_Tutorial>
	{
		private static Signal_ShowTutorial _instance;

		public static Signal_ShowTutorial instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new Signal_ShowTutorial();
					ShadowDebug.Log("Signal_ShowTutorial::instance was created");
				}
				return _instance;
			}
		}
	}
}

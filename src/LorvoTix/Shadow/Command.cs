namespace LorvoTix.Shadow
{
	/// <summary>
	/// Singleton command: created once, when OnInstance attaches its listeners.
	/// </summary>
	public class Command<TCOMMAND> where TCOMMAND : Command<TCOMMAND>, new()
	{
		private static TCOMMAND _instance;

		public static TCOMMAND instance
		{
			get { return Instantiate(); }
		}

		public static TCOMMAND Instantiate()
		{
			if (_instance == null)
			{
				_instance = new TCOMMAND();
				_instance.OnInstance();
				ShadowDebug.Log(typeof(TCOMMAND).Name + "::instance was created");
			}
			return _instance;
		}

		protected virtual void OnInstance() { }
	}
}

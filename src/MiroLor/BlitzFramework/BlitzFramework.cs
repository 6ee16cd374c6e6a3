namespace MiroLor.BlitzFramework
{
	/// <summary>
	/// Started by Common.Binding on every scene; binds the framework's multiplayer part, which
	/// holds nothing yet, so a repeat call changes nothing.
	/// </summary>
	public static class BlitzFramework
	{
		public static void Instance()
		{
			Multiplayer.Binding();
		}
	}
}

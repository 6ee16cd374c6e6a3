/*
 * Holds the one analytics service. Its instance property creates a ServiceAnalytics_Unity on first
 * use and returns that same object afterwards, and Instantiate just returns instance.
 */
using System.Collections.Generic;

namespace LorvoTix.Shadow {
	/// <summary>
	/// Abstract base for event analytics, exposed as a lazily created singleton.
	/// </summary>
	public abstract class IServiceAnalytics_Unity
	{
		private static IServiceAnalytics_Unity _instance;

		public abstract void LogEvent(string name);
		public abstract void LogEvent(string name, Dictionary<string,string> dict);
		public abstract void ViewEvent(string name);

		protected IServiceAnalytics_Unity()
		{
		}

		public static IServiceAnalytics_Unity Instantiate()
		{
			return instance;
		}

		public static IServiceAnalytics_Unity instance
		{
			get
			{
				if (_instance == null) {
					// The concrete class is fixed here, and callers see only the abstract LogEvent
					// and ViewEvent methods.
					_instance = new ServiceAnalytics_Unity();
				}
				return _instance;
			}
		}
	}
}

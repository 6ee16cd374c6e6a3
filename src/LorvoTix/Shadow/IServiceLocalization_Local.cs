/*
 * Abstract localization service reached through a lazily created singleton: the instance getter
 * builds a ServiceLocalization_Local on first access, and Instantiate just returns that same
 * object. Subclasses supply language switching, key lookup and flag icon names, while right2left
 * is static state that the concrete constructor sets.
 */
using UnityEngine;


namespace LorvoTix.Shadow {
	public abstract class IServiceLocalization_Local
	{
		//---------------------------------------
		// STATIC
		//---------------------------------------
		private static IServiceLocalization_Local _instance;

		/// <summary>
		/// Static, so one value is shared by every caller rather than held per instance.
		/// </summary>
		public static bool right2left = false;
		//---------------------------------------
		// ABSTRACT
		//---------------------------------------
		public abstract string SetLang(string lang);
		public abstract string Get(string key);
		public abstract string Get(int langIndex, string key);
		public abstract string GetFlagIconName(string lang);
		//---------------------------------------
		// NON-ABSTRACT
		//---------------------------------------
		protected IServiceLocalization_Local()
		{
		}
		//---------------------------------------
		public static IServiceLocalization_Local Instantiate()
		{
			return instance;
		}
		//---------------------------------------
		// PROPERTIES
		//---------------------------------------
		public static IServiceLocalization_Local instance
		{
			get
			{
				if (_instance == null) {
					_instance = new ServiceLocalization_Local();
				}
				return _instance;
			}
		}
	}
}

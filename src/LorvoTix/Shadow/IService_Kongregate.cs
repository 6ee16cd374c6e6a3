/*
 * Abstract service for initialization, authentication, ads, social boxes and stat reporting, kept
 * as a singleton: the instance getter creates a Service_KongregateFake on first access, and
 * Instantiate returns that object. Identity values and status flags have protected setters, so
 * only subclasses fill them, and results are signalled through the two Action fields.
 */
using System;


namespace LorvoTix.Shadow {

	public abstract class IService_Kongregate
	{
		//---------------------------------------
		// STATIC
		//---------------------------------------
		private static IService_Kongregate _instance;
		//---------------------------------------
		// PROPERTIES
		//---------------------------------------
		public string userID { get; protected set; }
		public string userName { get; protected set; }
		/// <summary>
		/// userID, userName and authToken stay null until a subclass sets them, since the
		/// constructor leaves them alone.
		/// </summary>
		public string authToken { get; protected set; }
		//---------------------------------------
		// FIELDS
		//---------------------------------------
		public System.Action<bool,bool> onInitialized = (a,b) => { };
		/// <summary>
		/// Default empty lambdas let subclasses invoke these without a null check.
		/// </summary>
		public System.Action<bool> onAuthenticated = a => { };
		//---------------------------------------
		// WORK VARIABLES
		//---------------------------------------
		public bool isInitialized { get; protected set; }
		public bool isInitializationProcess { get; protected set; }
		//---------------------------------------
		public bool isAuthenticated { get; protected set; }
		public bool isAuthenticationProcess { get; protected set; }
		//---------------------------------------
		public bool isAdsAvailable { get; protected set; }
		//---------------------------------------
		// ABSTRACT
		//---------------------------------------
		public abstract void Initialize();
		public abstract void Authenticate();
		//---------------------------------------
		public abstract void ShowFeedPostBox();
		public abstract void ShowIncentivizedAd();
		public abstract void ShowInvitationBox();
		public abstract void ShowShoutBox();
		//---------------------------------------
		public abstract void ReportStats(string statsID, long value);
		//---------------------------------------
		// NON-ABSTRACT
		//---------------------------------------
		protected IService_Kongregate()
		{
			// isAdsAvailable is not reset here, so it keeps its false default until a subclass
			// sets it.
			isInitialized = false;
			isInitializationProcess = false;

			isAuthenticated = false;
			isAuthenticationProcess = false;
			//---------------------------------------
			ShadowDebug.Log("IService_Kongregate::Instantiate");
		}
		//---------------------------------------
		public static IService_Kongregate Instantiate()
		{
			return instance;
		}
		//---------------------------------------
		// PROPERTIES
		//---------------------------------------
		public static IService_Kongregate instance
		{
			get
			{
				if (_instance == null) {
					// The getter hands out the Fake type, so every caller of instance gets that
					// class.
					_instance = new Service_KongregateFake();
				}
				return _instance;
			}
		}
	}
}

/*
 * Tracks Kongregate login state without calling the Kongregate API. Initialize subscribes two
 * handlers to Util_Kongregate's events. Those handlers then set the base class's flags and user
 * fields and raise its onInitialized and onAuthenticated callbacks. Every other call only logs a
 * warning.
 */
namespace LorvoTix.Shadow {
	/// <summary>
	/// Service_KongregateFake implements IService_Kongregate without the Kongregate API: it only
	/// listens to the page's answers through Util_Kongregate, which nothing sends off the web.
	/// </summary>
	public class Service_KongregateFake : IService_Kongregate
	{
		public Service_KongregateFake() : base() { }

		public override void Initialize()
		{
			// Returns early while initialization is pending or already done, so the handlers are
			// subscribed only once.
			if (isInitialized || isInitializationProcess) return;
			isInitializationProcess = true;
			Util_Kongregate.onInitializedEvent += OnInitialized;
			Util_Kongregate.onAuthenticatedEvent += OnAuthenticated;
			ShadowDebug.LogWarning("Service_KongregateFake::Initialize => waits for the page");
		}

		/// <summary>
		/// The result text is not read, so any initialized event marks the service initialized.
		/// </summary>
		void OnInitialized(string result)
		{
			isInitializationProcess = false;
			isInitialized = true;
			onInitialized(true, false);
		}

		void OnAuthenticated(string result)
		{
			// Each local starts as null, so a key that GetField does not fill leaves its field
			// null.
			string id = null, name = null, token = null;
			var jo = new JSONObject(result);
			jo.GetField(ref id, "userId");
			jo.GetField(ref name, "userName");
			jo.GetField(ref token, "gameAuthToken");
			userID = id;
			userName = name;
			authToken = token;
			isAuthenticationProcess = false;
			// Success rests only on a non-empty userId. An empty id still clears the pending flag
			// and raises onAuthenticated(false).
			isAuthenticated = !string.IsNullOrEmpty(id);
			onAuthenticated(isAuthenticated);
		}

		public override void Authenticate() { ShadowDebug.LogWarning("Service_KongregateFake::Authenticate => wasn't called"); }
		public override void ShowFeedPostBox() { ShadowDebug.LogWarning("Service_KongregateFake::ShowFeedPostBox => wasn't called"); }
		public override void ShowIncentivizedAd() { ShadowDebug.LogWarning("Service_KongregateFake::ShowIncentivizedAd => wasn't called"); }
		public override void ShowInvitationBox() { ShadowDebug.LogWarning("Service_KongregateFake::ShowInvitationBox => wasn't called"); }
		public override void ShowShoutBox() { ShadowDebug.LogWarning("Service_KongregateFake::ShowShoutBox => wasn't called"); }
		public override void ReportStats(string statsID, long value) { ShadowDebug.LogWarning("Service_KongregateFake::ReportStats => wasn't called"); }
	}
}

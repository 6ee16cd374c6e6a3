namespace LorvoTix.Shadow {
	using System;
	using System.Linq;
	using UnityEngine;

	/// <summary>
	/// Kongregate Callback Handling
	/// </summary>
	public class Util_Kongregate : MonoBehaviour {
		/// <summary>
		/// The singleton instance
		/// </summary>
		private static Util_Kongregate instance;

		#region API Initialize & Authentication Event
		#region Private Event

		/// <summary>
		/// Initialized Event
		/// </summary>
		private static event Action<string> _onInitializedEvent;
		/// <summary>
		/// Authenticated Event
		/// </summary>
		private static event Action<string> _onAuthenticatedEvent;

		#endregion // Private Event
		#region Public Event

		/// <summary>
		/// Exclusive Initialized Event Delegate
		/// </summary>
		public static event Action<string> onInitializedEvent {
			// Only the first add of an equal delegate takes effect. Equal means the same method on
			// the same target, so a fresh closure counts as new. The null test comes first because
			// an event with no listeners has no invocation list. These events are static and hold
			// their targets across scene loads, so listeners must remove themselves before their
			// objects are destroyed.
			add { if (_onInitializedEvent == null || !_onInitializedEvent.GetInvocationList().Contains(value)) _onInitializedEvent += value; }
			// A delegate that was never added, or an event with no listeners, leaves the event
			// unchanged.
			remove { if (_onInitializedEvent != null && _onInitializedEvent.GetInvocationList().Contains(value)) _onInitializedEvent -= value; }
		}
		/// <summary>
		/// Exclusive Authenticated Event Delegate
		/// </summary>
		public static event Action<string> onAuthenticatedEvent {
			add { if (_onAuthenticatedEvent == null || !_onAuthenticatedEvent.GetInvocationList().Contains(value)) _onAuthenticatedEvent += value; }
			remove { if (_onAuthenticatedEvent != null && _onAuthenticatedEvent.GetInvocationList().Contains(value)) _onAuthenticatedEvent -= value; }
		}

		#endregion // Public Event
		#region Event Trigger

		/// <summary>
		/// Called on initialized
		/// </summary>
		/// <param name="result">Result JSON string.</param>
		public void OnInitialized(string result){
			// With no listeners the callback is dropped, not queued. Subscribe before the API can
			// answer, or the result is lost. Listeners run in the order added, and an exception in
			// one stops the rest.
			if (_onInitializedEvent != null) _onInitializedEvent(result);
		}
		/// <summary>
		/// Called after authentication succeeds
		/// </summary>
		/// <param name="result">Result JSON string.</param>
		public void OnAuthenticated(string result){
			// Same rule as above: an authentication result arriving before anyone subscribes is
			// gone.
			if (_onAuthenticatedEvent != null) _onAuthenticatedEvent(result);
		}

		#endregion // Event Trigger
		#endregion // API Initialize & Authentication Event

		#region API Ads Event
		#region Private Event

		/// <summary>
		/// Available Ads Event
		/// </summary>
		private static event Action _onAvailableAdsEvent;
		/// <summary>
		/// Unavailable Ads Event
		/// </summary>
		private static event Action _onUnavailableAdsEvent;
		/// <summary>
		/// Opened Ad Event
		/// </summary>
		private static event Action _onOpenedAdEvent;
		/// <summary>
		/// Completed Ad Event
		/// </summary>
		private static event Action _onCompletedAdEvent;
		/// <summary>
		/// Abandoned Ad Event
		/// </summary>
		private static event Action _onAbandonedAdEvent;

		#endregion // Private Event
		#region Public Event

		/// <summary>
		/// Exclusive Available Ads Event Delegate
		/// </summary>
		public static event Action onAvailableAdsEvent {
			// Ad events use the same one-time registration, with no payload.
			add { if (_onAvailableAdsEvent == null || !_onAvailableAdsEvent.GetInvocationList().Contains(value)) _onAvailableAdsEvent += value; }
			remove { if (_onAvailableAdsEvent != null && _onAvailableAdsEvent.GetInvocationList().Contains(value)) _onAvailableAdsEvent -= value; }
		}
		/// <summary>
		/// Exclusive Unavailable Ads Event Delegate
		/// </summary>
		public static event Action onUnavailableAdsEvent {
			add { if (_onUnavailableAdsEvent == null || !_onUnavailableAdsEvent.GetInvocationList().Contains(value)) _onUnavailableAdsEvent += value; }
			remove { if (_onUnavailableAdsEvent != null && _onUnavailableAdsEvent.GetInvocationList().Contains(value)) _onUnavailableAdsEvent -= value; }
		}
		/// <summary>
		/// Exclusive Opened Ad Event Delegate
		/// </summary>
		public static event Action onOpenedAdEvent {
			add { if (_onOpenedAdEvent == null || !_onOpenedAdEvent.GetInvocationList().Contains(value)) _onOpenedAdEvent += value; }
			remove { if (_onOpenedAdEvent != null && _onOpenedAdEvent.GetInvocationList().Contains(value)) _onOpenedAdEvent -= value; }
		}
		/// <summary>
		/// Exclusive Completed Ad Event Delegate
		/// </summary>
		public static event Action onCompletedAdEvent {
			add { if (_onCompletedAdEvent == null || !_onCompletedAdEvent.GetInvocationList().Contains(value)) _onCompletedAdEvent += value; }
			remove { if (_onCompletedAdEvent != null && _onCompletedAdEvent.GetInvocationList().Contains(value)) _onCompletedAdEvent -= value; }
		}
		/// <summary>
		/// Exclusive Abandoned Ad Event Delegate
		/// </summary>
		public static event Action onAbandonedAdEvent {
			add { if (_onAbandonedAdEvent == null || !_onAbandonedAdEvent.GetInvocationList().Contains(value)) _onAbandonedAdEvent += value; }
			remove { if (_onAbandonedAdEvent != null && _onAbandonedAdEvent.GetInvocationList().Contains(value)) _onAbandonedAdEvent -= value; }
		}

		#endregion // Public Event
		#region Event Trigger

		/// <summary>
		/// Called when available ad and rewards
		/// </summary>
		public void OnAvailableAds(){
			// Availability is delivered only when the API reports it. Nothing here remembers the
			// last state for late subscribers.
			if (_onAvailableAdsEvent != null) _onAvailableAdsEvent();
		}
		/// <summary>
		/// Called when unavailable ad and rewards
		/// </summary>
		public void OnUnavailableAds(){
			if (_onUnavailableAdsEvent != null) _onUnavailableAdsEvent();
		}
		/// <summary>
		/// Called when open the ad
		/// </summary>
		public void OnOpenedAd(){
			if (_onOpenedAdEvent != null) _onOpenedAdEvent();
		}
		/// <summary>
		/// Called when ad shown complete
		/// </summary>
		public void OnCompletedAd(){
			// Completion and abandonment are separate events. A listener granting a reward should
			// watch completion only.
			if (_onCompletedAdEvent != null) _onCompletedAdEvent();
		}
		/// <summary>
		/// Called when canceled ad
		/// </summary>
		public void OnAbandonedAd(){
			if (_onAbandonedAdEvent != null) _onAbandonedAdEvent();
		}

		#endregion // Event Trigger
		#endregion // API Ads Event

		#region API Payment Event
		#region Private Event

		/// <summary>
		/// Succeeded Purchase Event
		/// </summary>
		private static event Action<string> _onSuccessedPurchaseEvent;
		/// <summary>
		/// Failed Purchase Event
		/// </summary>
		private static event Action<string> _onFailedPurchaseEvent;
		/// <summary>
		/// Received Catalog Products Event
		/// </summary>
		private static event Action<string> _onReceivedProductsEvent;

		#endregion // Private Event
		#region Public Event

		/// <summary>
		/// Exclusive Succeeded Purchase Event Delegate
		/// </summary>
		public static event Action<string> onSuccessedPurchaseEvent {
			add { if (_onSuccessedPurchaseEvent == null || !_onSuccessedPurchaseEvent.GetInvocationList().Contains(value)) _onSuccessedPurchaseEvent += value; }
			remove { if (_onSuccessedPurchaseEvent != null && _onSuccessedPurchaseEvent.GetInvocationList().Contains(value)) _onSuccessedPurchaseEvent -= value; }
		}
		/// <summary>
		/// Exclusive Failed Purchase Event Delegate
		/// </summary>
		public static event Action<string> onFailedPurchaseEvent {
			add { if (_onFailedPurchaseEvent == null || !_onFailedPurchaseEvent.GetInvocationList().Contains(value)) _onFailedPurchaseEvent += value; }
			remove { if (_onFailedPurchaseEvent != null && _onFailedPurchaseEvent.GetInvocationList().Contains(value)) _onFailedPurchaseEvent -= value; }
		}
		/// <summary>
		/// Exclusive Received Catalog Products Event Delegate
		/// </summary>
		public static event Action<string> onReceivedProductsEvent {
			add { if (_onReceivedProductsEvent == null || !_onReceivedProductsEvent.GetInvocationList().Contains(value)) _onReceivedProductsEvent += value; }
			remove { if (_onReceivedProductsEvent != null && _onReceivedProductsEvent.GetInvocationList().Contains(value)) _onReceivedProductsEvent -= value; }
		}

		#endregion // Public Event
		#region Event Trigger

		/// <summary>
		/// Called when succeeded the purchase
		/// </summary>
		/// <param name="result">Result JSON string.</param>
		public void OnSuccessedPurchase(string result){
			// Every listener gets the same unparsed result string.
			if (_onSuccessedPurchaseEvent != null) _onSuccessedPurchaseEvent(result);
		}
		/// <summary>
		/// Called when failed the purchase
		/// </summary>
		/// <param name="result">Result JSON string.</param>
		public void OnFailedPurchase(string result){
			if (_onFailedPurchaseEvent != null) _onFailedPurchaseEvent(result);
		}
		/// <summary>
		/// Called when received catalog products
		/// </summary>
		/// <param name="result">Result JSON string.</param>
		public void OnReceivedProducts(string result){
			// Catalogue results arriving with no listener are lost, like the other callbacks.
			if (_onReceivedProductsEvent != null) _onReceivedProductsEvent(result);
		}

		#endregion // Event Trigger
		#endregion // API Payment Event


		#region Unity Methods
		#region Initializing

		/// <summary>
		/// Awake this instance.
		/// Initialize singleton instance.
		/// </summary>
		void Awake(){
			// initialize
			if (instance == null){
				// keep singleton instance reference and renaming and keeping persistent
				instance = this;
				// Browser callbacks reach this object through its name, so this string and the
				// public trigger method names below must match what the page sends. Duplicates
				// keep their own names and so never receive them.
				name = "KongregateEvents";
				// The one receiver survives scene loads, so callbacks arriving during a load still
				// find it. Instances placed in later scenes are discarded above.
				DontDestroyOnLoad(gameObject);
			}
			else {
				// remove instance on scene
				Destroy(gameObject);
				// Destroy takes effect only at the end of the frame. The early return keeps the
				// duplicate from touching the shared instance meanwhile.
				return;
			}
		}

		#endregion // Initializing
		#endregion // Unity Methods
	}
}

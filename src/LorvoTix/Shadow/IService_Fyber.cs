/*
 * Defines an abstract ad service with four ad kinds, availability flags, lifecycle calls and a
 * reward callback, plus one shared static instance. When the static field is null, the instance
 * getter creates the do-nothing subclass and stores it, so every later read and every Instantiate
 * call return that same object.
 */
#pragma warning disable 0414

using UnityEngine;

namespace LorvoTix.Shadow {
	/// <summary>
	/// IService_Fyber defines a common interface for Fyber.
	/// </summary>
	public abstract class IService_Fyber {

		//================================================================================
		//    ENUM
		//================================================================================

		public enum AdType {

			BannerAd,
			InterstitialAd,
			RewardedVideoAd,
			OfferwallAd

		};

		//================================================================================
		//   MEMBERS
		//================================================================================

		// Variables

		private static IService_Fyber _instance;

		/// <summary>
		/// Starts null; whoever raises it must check for null first.
		/// </summary>
		public System.Action<string, int> onRewarded;

		/// <summary>
		/// The constructor sets this to false, and only subclasses can change it.
		/// </summary>
		public bool isInitialized { get; protected set; }

		// Properties

		public abstract bool isBannerAvailable { get; }
		public abstract bool isInterstitialAvailable { get; }
		public abstract bool isRewardedVideoAvailable { get; }
		public abstract bool isOfferwallAvailable { get; }


		//================================================================================
		//   CONSTRUCTORS
		//================================================================================

		// Constructor
		protected IService_Fyber() {
			
			isInitialized = false;
			ShadowDebug.Log("Service_Fyber::Instantiate");
		}


		//================================================================================
		//   METHODS
		//================================================================================

		// Static

		public static IService_Fyber Instantiate() {

			// Returns the shared object rather than building a new one.
			return instance;
		}

		// Public methods

		public abstract void Initialize();

		public abstract void Validate();

		/// <summary>
		/// Subclasses pick the ad kind from the type argument.
		/// </summary>
		public abstract void Show(AdType type);

		public abstract void Hide(AdType type);

		//================================================================================
		//   ACCESSORS
		//================================================================================

		public static IService_Fyber instance {
			// Only the first read with a null field allocates the fallback object.
			get {
				// if the instance doesn't exist, create a fake one instead
				if(_instance == null)
					_instance = new Service_FyberFake();

				return _instance;
			}
		}
	}
}

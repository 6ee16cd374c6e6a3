using UnityEngine;

namespace LorvoTix.Shadow {
	/// <summary>
	/// IService_IronSource defines a common interface for ironSource ads (the surface of IService_Fyber).
	/// </summary>
	public abstract class IService_IronSource {

		public enum AdType {
			BannerAd,
			InterstitialAd,
			RewardedVideoAd,
			OfferwallAd
		};

		private static IService_IronSource _instance;

		public System.Action<string, int> onRewarded;

		public bool isInitialized { get; protected set; }

		public abstract bool isBannerAvailable { get; }
		public abstract bool isInterstitialAvailable { get; }
		public abstract bool isRewardedVideoAvailable { get; }
		public abstract bool isOfferwallAvailable { get; }

		protected IService_IronSource() {
			isInitialized = false;
			ShadowDebug.Log("Service_IronSource::Instantiate");
		}

		public static IService_IronSource Instantiate() {
			return instance;
		}

		public abstract void Initialize();

		public abstract void Validate();

		public abstract void Show(AdType type);

		public abstract void Hide(AdType type);

		public static IService_IronSource instance {
			get {
				// if the instance doesn't exist, create a fake one instead
				if(_instance == null)
					_instance = new Service_IronSourceFake();

				return _instance;
			}
		}
	}
}

#pragma warning disable 0414

using UnityEngine;

namespace LorvoTix.Shadow {
	/// <summary>
	/// Service_FyberFake implements IService_Fyber by doing nothing
	/// </summary>
	public class Service_FyberFake : IService_Fyber {

		public Service_FyberFake() {
		}

		/// <summary>
		/// All four availability flags return false, so callers that check availability before
		/// showing never show anything.
		/// </summary>
		public override bool isBannerAvailable {
			get {
				return false;
			}
		}

		public override bool isInterstitialAvailable {
			get {
				return false;
			}
		}

		public override bool isRewardedVideoAvailable {
			get {
				return false;
			}
		}

		public override bool isOfferwallAvailable {
			get {
				return false;
			}
		}

		/// <summary>
		/// This does not set isInitialized, so it stays false as set by the base constructor.
		/// </summary>
		public override void Initialize () {
			ShadowDebug.LogWarning("Service_FyberFakeInitialize => wasn't called");
		}

		public override void Validate() {
			ShadowDebug.LogWarning("Service_FyberFakeValidate => wasn't called");
		}

		public override void Show (AdType type) {
			ShadowDebug.LogWarning("Service_FyberFakeShow => wasn't called");
		}

		public override void Hide (AdType type) {
			ShadowDebug.LogWarning("Service_FyberFakeHide => wasn't called");
		}
	}
}

/*
 * Stands in for the IronSource ad service: every availability flag reads false, and each call only
 * logs a warning through ShadowDebug.
 */
namespace LorvoTix.Shadow {
	/// <summary>
	/// Service_IronSourceFake implements IService_IronSource by doing nothing: no ad is ever available.
	/// </summary>
	public class Service_IronSourceFake : IService_IronSource {

		public Service_IronSourceFake() {
		}

		/// <summary>
		/// All four flags are constant false, so code that checks availability before calling Show
		/// never gets to it.
		/// </summary>
		public override bool isBannerAvailable { get { return false; } }
		public override bool isInterstitialAvailable { get { return false; } }
		public override bool isRewardedVideoAvailable { get { return false; } }
		public override bool isOfferwallAvailable { get { return false; } }

		public override void Initialize () {
			ShadowDebug.LogWarning("Service_IronSourceFake::Initialize => wasn't called");
		}

		public override void Validate() {
			ShadowDebug.LogWarning("Service_IronSourceFake::Validate => wasn't called");
		}

		/// <summary>
		/// The AdType argument is ignored here and in Hide.
		/// </summary>
		public override void Show (AdType type) {
			ShadowDebug.LogWarning("Service_IronSourceFake::Show => wasn't called");
		}

		public override void Hide (AdType type) {
			ShadowDebug.LogWarning("Service_IronSourceFake::Hide => wasn't called");
		}
	}
}

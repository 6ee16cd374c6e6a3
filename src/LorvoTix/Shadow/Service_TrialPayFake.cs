namespace LorvoTix.Shadow {
	/// <summary>
	/// Service_TrialPayFake implements IService_TrialPay by doing nothing.
	/// </summary>
	public class Service_TrialPayFake : IService_TrialPay {

		public Service_TrialPayFake() {
		}

		public override void Initialize() {
			ShadowDebug.LogWarning("Service_TrialPayFake::Initialize => wasn't called");
		}
	}
}

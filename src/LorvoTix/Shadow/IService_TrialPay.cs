namespace LorvoTix.Shadow {
	/// <summary>
	/// Abstract base for the TrialPay offer wall, exposed as a lazily created singleton.
	/// </summary>
	public abstract class IService_TrialPay {

		private static IService_TrialPay _instance;

		protected IService_TrialPay() {
			ShadowDebug.Log("IService_TrialPay::Instantiate");
		}

		public static IService_TrialPay Instantiate() {
			return instance;
		}

		public abstract void Initialize();

		public static IService_TrialPay instance {
			get {
				// if the instance doesn't exist, create a fake one instead
				if (_instance == null)
					_instance = new Service_TrialPayFake();

				return _instance;
			}
		}
	}
}

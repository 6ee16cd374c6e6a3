namespace LorvoTix.Shadow {
	/// <summary>
	/// IService_IronSource is the ironSource ads service: IService_Fyber's surface, with a singleton
	/// of its own.
	/// </summary>
	public abstract class IService_IronSource : IService_Fyber {

		private static IService_IronSource _instance;

		public new static IService_IronSource Instantiate() {
			return instance;
		}

		public new static IService_IronSource instance {
			get {
				// if the instance doesn't exist, create a fake one instead
				if(_instance == null)
					_instance = new Service_IronSourceFake();

				return _instance;
			}
		}
	}
}

// The LowPoly edition's names of the shared services: one store, one analytics, one localization
// (its social service is MiroLor.BattleTime.IServiceSocial).
global using IServiceStore = LorvoTix.Shadow.IService_Unity;
global using ServiceStore_Google = LorvoTix.Shadow.Service_UnityGooglePlay;
global using IServiceAnalytics = LorvoTix.Shadow.IServiceAnalytics_Unity;
global using IServiceLocalization = LorvoTix.Shadow.IServiceLocalization_Local;

namespace MiroLor.Blitz
{
	/// <summary>
	/// The store of type T: the one store, IService_Unity.instance.
	/// </summary>
	public static class ServiceStore<T> where T : IServiceStore
	{
		public static T instance
		{
			get { return (T)IServiceStore.instance; }
		}
	}
}

/*
 * Wires the Android implementations into the shared dependency container. The module initializer
 * only hands Initialize to Container.Registrations as the assembly loads, so nothing is registered
 * until Container runs that delegate. Initialize then registers one PlatformInfo instance, whose
 * 15-second socket timeout RestClient copies, and maps each service interface to a single shared
 * instance.
 */
using System;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services; 
using Magnet.Mobile.Droid.UI;
using Unity;
using Square.OkHttp;
using TinyMessenger;

namespace Magnet.Mobile.Droid
{
	public static class AppContainer
	{
		/// <summary>
		/// Container.Initialize runs these registrations; the native screens start through it.
		/// </summary>
		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void SetRegistrations()
		{
			Container.Registrations = Initialize;
		}

		public static void Initialize()
        {
            // RestClient takes this value as its connect, read and write timeout, so changing it
            // here changes every request.
            var platformInfo = new PlatformInfo()
            {
                DeviceType = DeviceType.Android,
                SocketTimeout = TimeSpan.FromSeconds(15) //Smaller to fix long Wait Request on Android
            };

            Container.DefaultContainer.RegisterInstance<PlatformInfo>(platformInfo);
			Container.DefaultContainer.RegisterSingleton<IBarcodeService, BarcodeService>();
			Container.DefaultContainer.RegisterSingleton<IDataService, DataService>();
			Container.DefaultContainer.RegisterSingleton<ISessionService, SessionService>();
			Container.DefaultContainer.RegisterSingleton<IJsonHelper, JsonHelper>();
			Container.DefaultContainer.RegisterSingleton<IRestClient, RestClient>();
			Container.DefaultContainer.RegisterSingleton<IAssetHelper, AssetHelper>();

			// SessionService keeps its session values in static fields, so whichever registration
			// hands out an instance, Company and the other session properties read the same data.
			Container.DefaultContainer.RegisterSingleton<SessionService>();
			Container.DefaultContainer.RegisterSingleton<CompanyService>();
			Container.DefaultContainer.RegisterSingleton<IUserService, UserService>();
			Container.DefaultContainer.RegisterSingleton<ShopService>();
			Container.DefaultContainer.RegisterSingleton<ITinyMessengerHub, TinyMessengerHub>();
			Container.DefaultContainer.RegisterSingleton<CartService>();

			Container.DefaultContainer.RegisterSingleton<IWaitingDialog, WaitingDialog>();
			Container.DefaultContainer.RegisterSingleton<IMessageDialog, MessageDialog>();
		}
	}
}

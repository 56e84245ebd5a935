/*
 * Builds the app's first screen. It sets the allowed TLS versions, loads the XAML and turns on the
 * experimental Forms views. It then resolves services and one start page from Container, so
 * DefaultContainer must already hold the registrations that Container.Initialize runs;
 * ISessionService is an interface and needs a mapping there.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Magnet.Mobile.Services;

namespace Magnet.Mobile
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class App : Application
    {
		public App()
		{
            // Allows TLS 1.0, 1.1 and 1.2 for connections made through ServicePointManager, and is
            // set before any service or page is resolved.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12 | System.Net.SecurityProtocolType.Tls;
            
            InitializeComponent();
            InitializeCalendars();

            Device.SetFlags(new[] { "CarouselView_Experimental", "IndicatorView_Experimental", "SwipeView_Experimental"});
            
            var companyService = Container.Resolve<CompanyService>();
            var sessionService = Container.Resolve<ISessionService>();
            // Preview mode wins over kiosk mode. The kiosk settings page is built with its
            // updateSettings argument overridden to false, and every other case starts at the
            // splash page.
            if (companyService.IsPreview)
                MainPage = Container.Resolve<PreviewPage>();
            else if (companyService.IsKiosk)
                MainPage = Container.Resolve<KioskSettingsPage>(new Unity.Resolution.ParameterOverride("updateSettings",false));
            else
                MainPage = Container.Resolve<SplashPage>();
        }

        private void InitializeCalendars()
        {
            // NOTE: I don't think this delegate will ever get executed. This is 
            // specifically included to ensure the linker doesn't strip away the need for
            // these other assemblies for the CalendarCtrl lib.
            if (Environment.CurrentDirectory == "_never_POSSIBLE_")
            {
                new System.Globalization.UmAlQuraCalendar();
            }
        }

        protected override void OnStart()
		{
		}

		protected override void OnSleep ()
		{
		}

		protected override void OnResume ()
		{
		}
	}
}

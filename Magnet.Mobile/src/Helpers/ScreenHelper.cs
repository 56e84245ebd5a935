/*
 * Chooses which page to show based on the session company, resolving each page from Container on
 * every call.
 */
using System;
using Xamarin.Forms;
using Magnet.Mobile.Services;
using Magnet.Mobile;
using Unity;

namespace Magnet.Mobile.Helpers
{
    public static class ScreenHelper
    {
        public static Page GetMenuPage()
        {
            var session = Container.Resolve<ISessionService>();

            // These three company IDs get MenuPage; every other company gets SingleMenuPage.
            if (session.Company.ID == 2931 ||
                session.Company.ID == 4015 ||
                session.Company.ID == 4493)
            {
                return Container.Resolve<MenuPage>();
            }

            return Container.Resolve<SingleMenuPage>();
        }

        /// <summary>
        /// The page is wrapped in its own navigation page, so it can push further pages even when
        /// shown modally.
        /// </summary>
        public static Page GetAccountLandingPage()
        {
            // The country code is lowercased first, so "SA" and "sa" both match.
            if (Container.Resolve<ISessionService>().Company.Country.Code.ToLowerInvariant() == "sa")
            {
                return new CustomNavigationPage(Container.Resolve<StartMobilePage>());
            }

            return new CustomNavigationPage(Container.Resolve<AccountLandingPage>());
        }

        public static Page GetAddAddressPage()
        {
            if (Container.Resolve<ISessionService>().Company.Country.Code.ToLowerInvariant() == "sa")
            {
                return Container.Resolve<SearchAddressPage>();
            }

            return Container.Resolve<AddAddressPage>();
        }
    }
}

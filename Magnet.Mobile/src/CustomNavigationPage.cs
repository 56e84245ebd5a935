/*
 * Builds a navigation page whose bar background and text colors come from the current company's
 * theme, read from the session service when the page is constructed, so the session's Company must
 * already be set before either constructor runs.
 */
using FFImageLoading.Forms;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;
using Unity.Injection;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Magnet.Mobile
{
    public class CustomNavigationPage : NavigationPage
    {
        public CustomNavigationPage() : base()
        {
            Initialize();
        }

        public CustomNavigationPage(Page root) : base(root)
        {
            Initialize();
        }

        private void Initialize()
        {
            var sessionService = Container.Resolve<ISessionService>();
            BarBackgroundColor = Color.FromHex(sessionService.Company.Theme.HeaderBackgroundColor);
            BarTextColor = Color.FromHex(sessionService.Company.Theme.HeaderTextColor);
        }
    }
}

/*
 * Shows one external link: the constructor stores the link and takes the page title from it, and
 * the web view loads its address once the page appears.
 */
using Magnet.Mobile.DTO;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WebViewPage : ContentPage
    {
        MobileAppLinkTypeExternalLinkDTO _url;
       
        public WebViewPage(MobileAppLinkTypeExternalLinkDTO url)
        {
            InitializeComponent();

            _url = url;

            Title = _url.Title;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // This runs on every appearance, so the web view is pointed at the link again each
            // time the page is shown.
            MainWebView.Source = _url.Url;

        }
    }
}

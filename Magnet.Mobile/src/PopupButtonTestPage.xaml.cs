/*
 * Page with one handler that opens a success popup over the current page through the popup
 * library's shared navigation instance.
 */
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopupButtonTestPage : ContentPage
    {
        public PopupButtonTestPage()
        {
            InitializeComponent();
        }

        private void ShowPopup(object o, EventArgs e)
        {
			// A new popup page is built on every call, so no popup state carries over between
			// openings.
			PopupNavigation.Instance.PushAsync(new PopupSuccessPage());
        }
    }
}

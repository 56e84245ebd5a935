/*
 * A success popup built from compiled XAML whose click handler dismisses the topmost popup from
 * the shared popup stack.
 */
using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopupSuccessPage : PopupPage
    {
        public PopupSuccessPage()
        {
            InitializeComponent();
        }

        private void Handle_Clicked(object sender, EventArgs e)
        {
            // Passing true animates the dismissal; this closes this page only while it is the
            // topmost popup.
            PopupNavigation.Instance.PopAsync(true);
        }
    }
}

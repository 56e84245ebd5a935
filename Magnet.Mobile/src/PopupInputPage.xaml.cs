/*
 * A popup page whose click handler closes the topmost popup on the shared popup stack.
 */
using System;

using Rg.Plugins.Popup.Services;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopupInputPage : Rg.Plugins.Popup.Pages.PopupPage
    {
        public PopupInputPage()
        {
            InitializeComponent ();
        }
        void Handle_Clicked(object sender, System.EventArgs e)
        {
           
            // This closes this page only if no other popup was pushed above it.
            PopupNavigation.Instance.PopAsync();
        }
    }
}

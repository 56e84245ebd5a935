/*
 * A XAML popup page whose click handler closes the topmost popup on the shared Rg.Plugins.Popup
 * stack, normally this page.
 */
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopupInvalidExplanationPage : Rg.Plugins.Popup.Pages.PopupPage
    {
        public PopupInvalidExplanationPage()
        {
            InitializeComponent();
        }

        private void Handle_Clicked(object sender, EventArgs e)
        {
            // The handler does not await the returned task, so it returns before the popup
            // finishes closing.
            PopupNavigation.Instance.PopAsync();
        }
    }
}

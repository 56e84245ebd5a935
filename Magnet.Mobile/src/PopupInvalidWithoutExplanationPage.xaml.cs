/*
 * Displays a popup page laid out by compiled XAML and closes the topmost popup when its click
 * handler runs.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopupInvalidWithoutExplanationPage : PopupPage
    {
        public PopupInvalidWithoutExplanationPage()
        {
            InitializeComponent();
        }

        private void Handle_Clicked(object sender, EventArgs e)
        {
            // The returned task is not awaited, so the handler returns before the popup finishes
            // closing.
            PopupNavigation.Instance.PopAsync();
        }
    }
}

/*
 * A popup page loaded from compiled XAML that closes the topmost popup when Handle_Clicked runs.
 */
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopupDialogPage : Rg.Plugins.Popup.Pages.PopupPage
    {
        public PopupDialogPage()
        {
            InitializeComponent();
        }

        void Handle_Clicked(object sender, EventArgs e)
        {
            // Pops the topmost popup, which is this page only while it sits on top; the handler
            // returns without awaiting.
            PopupNavigation.Instance.PopAsync();
        }
    }
}

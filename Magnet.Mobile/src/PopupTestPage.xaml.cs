/*
 * A popup page built from compiled XAML; its click handler closes the topmost popup with an
 * animation.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopupTestPage : PopupPage
    {
        public PopupTestPage()
        {
            InitializeComponent();
        }

        void Handle_Clicked(object sender, EventArgs e)
        {
            // Pops whichever popup is on top of the global stack, which is not necessarily this
            // page.
            PopupNavigation.Instance.PopAsync(animate: true);
        }
    }
}

/*
 * Popup page code-behind whose event handler removes the topmost popup from the popup navigation
 * stack, animating the close.
 */
using System;
using Rg.Plugins.Popup.Services;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PopupInfoPage : Rg.Plugins.Popup.Pages.PopupPage
	{
		public PopupInfoPage ()
		{
			InitializeComponent ();
		}

        private void Handle_Clicked(object sender, EventArgs e)
        {
          
            // The PopAsync call is not awaited, so the handler returns before the popup has
            // finished closing.
            Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
        }
    }
}

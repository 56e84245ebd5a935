using Android.Content;
using Android.Views;
using Magnet.Mobile.Droid;
using Magnet.Mobile.Services;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.AppCompat;

[assembly: ExportRenderer(typeof(Magnet.Mobile.CustomNavigationPage), typeof(CustomNavigationPageRenderer))]

namespace Magnet.Mobile.Droid
{
    /// <summary>
    /// The toolbar of the app's navigation pages: the cart item that the menu pages add (its text is
    /// CartService.DEFAULT_TOOLBAR_CART_ITEM_TEXT) shows as a CartIconView with the cart's item count, which the
    /// pages send with CartService.MESSAGE_CART_ITEM_COUNT_UPDATED; a tap sends MESSAGE_CART_BUTTON_CLICKED, on
    /// which the cart page opens.
    /// </summary>
    public class CustomNavigationPageRenderer : NavigationPageRenderer
    {
        public CustomNavigationPageRenderer(Context context) : base(context)
        {
        }

        protected override void UpdateMenuItemIcon(Context context, IMenuItem menuItem, ToolbarItem toolBarItem)
        {
            base.UpdateMenuItemIcon(context, menuItem, toolBarItem);
            if (toolBarItem.Text != CartService.DEFAULT_TOOLBAR_CART_ITEM_TEXT)
                return;

            var cartIconView = new CartIconView(context) { CartItemCount = CartService.LAST_CART_ITEM_COUNT };
            cartIconView.Click += (s, e) => MessagingCenter.Send<NavigationPage>(Element, CartService.MESSAGE_CART_BUTTON_CLICKED);
            MessagingCenter.Subscribe<ContentPage, int>(cartIconView, CartService.MESSAGE_CART_ITEM_COUNT_UPDATED, (page, count) => cartIconView.CartItemCount = count);
            menuItem.SetActionView(cartIconView);
        }
    }
}

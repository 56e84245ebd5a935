/*
 * Holds the cart's shared message keys, its last known item count and its default toolbar cart
 * text.
 */
namespace Magnet.Mobile.Services
{
    public partial class CartService
    {
        public static string MESSAGE_CART_BUTTON_CLICKED = "CART_BUTTON_CLICKED";

        public static string MESSAGE_CART_ITEM_COUNT_UPDATED = "CART_ITEM_COUNT_UPDATED";

        public static int LAST_CART_ITEM_COUNT = 0;

        public static string DEFAULT_TOOLBAR_CART_ITEM_TEXT = "\u200b";
    }
}

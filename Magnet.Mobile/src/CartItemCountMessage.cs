using TinyMessenger;

namespace Magnet.Mobile.Shared
{
    /// <summary>
    /// Published by CartService when the cart's item count changes; the text is what the cart icon shows.
    /// </summary>
    public class CartItemCountMessage : ITinyMessage
    {
        public object Sender { get; set; }

        public string ItemCountText { get; set; }
    }
}

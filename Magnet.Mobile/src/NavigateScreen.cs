/*
 * Lists the screens a navigation target can name; Order is zero, the default.
 */
namespace Magnet.Mobile
{
    public enum NavigateScreen
    {
        Order,
        Contact,
        Reservation,
        Feedback,
        ProductList,
        ProductDetail
    }
}

/*
 * Location link payload: a restaurant ID and an order method that may be null.
 */
namespace Magnet.Mobile.DTO
{
    public class MobileAppLinkTypeLocationDTO
    {
        public int RestaurantID { get; set; }

        public OrderMethod? OrderMethod { get; set; }
    }
}

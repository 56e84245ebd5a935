/*
 * Pairs a restaurant with its distance as a double.
 */
namespace Magnet.Mobile.DTO
{
    public class RestaurantDistanceDTO
    {
        public RestaurantDTO Restaurant { get; set; }
        public double Distance { get; set; }
    }
}

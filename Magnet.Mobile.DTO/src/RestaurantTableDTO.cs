/*
 * A restaurant table with an ID, a name and a separate external ID string.
 */
namespace Magnet.Mobile.DTO
{
    public class RestaurantTableDTO
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public string ExternalID { get; set; }
    }
}

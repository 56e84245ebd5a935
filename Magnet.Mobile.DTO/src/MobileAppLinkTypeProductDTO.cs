/*
 * Product link payload: the product ID and its name.
 */
namespace Magnet.Mobile.DTO
{
    public class MobileAppLinkTypeProductDTO
    {
        public int ID { get; set; }

        public string Name { get; set; }
    }
}

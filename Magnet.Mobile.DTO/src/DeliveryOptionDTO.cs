/*
 * A company's delivery option with its type and price, and whether it is the default choice.
 */
namespace Magnet.Mobile.DTO
{
    public class DeliveryOptionDTO
    {
        public int ID { get; set; }
        public int CompanyID { get; set; }
        public DeliveryOptionType DeliveryOptionType { get; set; }
        public bool IsDefault { get; set; }
        public decimal Price { get; set; }
    }
}

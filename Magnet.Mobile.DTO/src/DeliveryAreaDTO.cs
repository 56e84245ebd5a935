/*
 * A named delivery area with its minimum amount and its fee.
 */
namespace Magnet.Mobile.DTO
{
    public class DeliveryAreaDTO
    {
        public string Name { get; set; }
        public decimal MinAmount { get; set; }
        public decimal DeliveryFee { get; set; }
    }
}

/*
 * Carries one order line's item name and quantity as plain settable data.
 */
namespace Magnet.Mobile.DTO
{
    public class OrderItemDTO
    {
        public string Name { get; set; }
        public int Quantity { get; set; }
    }
}

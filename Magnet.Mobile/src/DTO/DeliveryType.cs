/*
 * How an order reaches the customer, stored as a byte: 1 delivery, 2 pickup.
 */
namespace Magnet.Mobile.DTO
{
    public enum DeliveryType:byte
    {
        Delivery = 1,
        Pickup = 2
    }
}

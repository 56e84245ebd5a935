/*
 * Ways an order is placed, numbered 1 to 5. Location links also use these values.
 */
namespace Magnet.Mobile.DTO
{
    public enum OrderMethod
    {
        Delivery = 1,
        Pickup = 2,
        EatIn = 3,
        TableOrder = 4,
        QROrderRasPos = 5
    }
}

/*
 * Order progress stages with gapped numbers, rising from Created at 1 to Delivered at 90.
 */
namespace Magnet.Mobile.DTO
{
    public enum OrderState
    {
        Created = 1,

        ReceivedByPos = 10,

        Preparing = 50,

        Prepared = 60,

        ReadyForPickup = 70,

        InDelivery = 80,

        Delivered = 90
    }
}

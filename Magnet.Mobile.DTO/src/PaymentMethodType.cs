/*
 * Byte-backed payment methods, including payment with reward points.
 */
namespace Magnet.Mobile.DTO
{
    public enum PaymentMethodType : byte
    {
        RewardPoints = 1,

        Manual = 2,

        External = 3,

        CreditCard = 4
    }
}

/*
 * Byte-backed payment states numbered 1 to 8, from Pending through refunds and voids to Processing
 * and Failed.
 */
namespace Magnet.Mobile.DTO
{
    public enum PaymentStatus : byte
    {
        Pending = 1,

        Authorized = 2,

        Paid = 3,

        Refunded = 4,

        PartiallyRefunded = 5,

        Voided = 6,

        Processing = 7,

        Failed = 8
    }
}

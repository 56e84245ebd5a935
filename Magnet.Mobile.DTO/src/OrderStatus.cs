/*
 * Acceptance outcome of an order: pending, accepted or rejected.
 */
namespace Magnet.Mobile.DTO
{
    public enum OrderStatus
    {
        Pending = 1,

        Accepted = 2,

        Rejected = 3
    }
}

/*
 * Handover choices for a delivery, numbered 1 to 3.
 */
namespace Magnet.Mobile.DTO
{
    public enum DeliveryOptionType
    {
        MeetAtDoor = 1,
        MeetOutside = 2,
        LeaveAtDoor = 3
    }
}

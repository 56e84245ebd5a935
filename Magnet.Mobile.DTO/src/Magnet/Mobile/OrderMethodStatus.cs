/*
 * Byte-backed ordering availability states, declared in Magnet.Mobile rather than in the DTO
 * namespace.
 */
namespace Magnet.Mobile
{
    public enum OrderMethodStatus : byte
    {
        Open = 1,

        Closed = 2,

        OutOfWorkingTime = 3,

        AutoClosed = 4,

        OrderingDisabled = 5
    }
}

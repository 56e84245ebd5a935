/*
 * Branch states as bytes: 1 open, 2 closed, 3 out of working time, 4 auto-closed, 5 ordering
 * disabled.
 */
namespace Magnet.Mobile
{
    public enum RestaurantStatus:byte
    {
        Open = 1,
        Closed = 2,
        OutOfWorkingTime = 3,
        AutoClosed = 4,
        OrderingDisabled = 5
    }
}

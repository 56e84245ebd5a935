/*
 * Lists REST call outcomes; None is zero, so an unset value reads as None.
 */
namespace Magnet.Mobile
{
    public enum RestResponseStatus
    {
        None,
        Completed,
        Error,
        TimedOut,
        Aborted

    }
    
}

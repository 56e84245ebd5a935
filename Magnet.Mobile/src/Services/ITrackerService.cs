/*
 * Tracker contract with a start call and a page-view call that takes a page name.
 */
namespace Magnet.Mobile.Services
{
    public interface ITrackerService
    {
        void Start();
        void TrackPageView(string pageName);
    }
}

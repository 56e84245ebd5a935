/*
 * External link payload: a title and a URL.
 */
namespace Magnet.Mobile.DTO
{
    public class MobileAppLinkTypeExternalLinkDTO
    {
        public string Title { get; set; }

        public string Url { get; set; }
    }
}

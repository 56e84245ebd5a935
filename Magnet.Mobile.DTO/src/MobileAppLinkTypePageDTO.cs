/*
 * Page link payload naming an app page from MobileAppPageType.
 */
namespace Magnet.Mobile.DTO
{
    public class MobileAppLinkTypePageDTO
    {
        public MobileAppPageType PageType { get; set; }
    }
}

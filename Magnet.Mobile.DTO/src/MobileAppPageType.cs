/*
 * App pages that a link can target, used by MobileAppLinkTypePageDTO.
 */
namespace Magnet.Mobile.DTO
{
    public enum MobileAppPageType
    {
        MenuOrder = 1,

        Feedback = 2
    }
}

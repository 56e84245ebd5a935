/*
 * Kinds of link target, numbered 1 to 8. Each kind has a payload property on MobileAppLinkDTO.
 */
namespace Magnet.Mobile.DTO
{
    public enum MobileAppLinkType
    {
        ExternalLink = 1,
        MobileAppPage = 2,
        Survey = 3,
        Category = 4,
        Product = 5,
        Email = 6,
        PhoneCall = 7,
        Location = 8
    }
}

/*
 * A link target made of LinkType plus one payload property for each link kind. Each
 * MobileAppLinkType member has a same-named property here, except MobileAppPage, whose payload
 * property is Page.
 */
namespace Magnet.Mobile.DTO
{
    public class MobileAppLinkDTO
    {
        public MobileAppLinkType LinkType { get; set; }
        public MobileAppLinkTypeExternalLinkDTO ExternalLink { get; set; }
        public MobileAppLinkTypeSurveyDTO Survey { get; set; }
        public MobileAppLinkTypeProductDTO Product { get; set; }
        public MobileAppLinkTypeCategoryDTO Category { get; set; }
        public MobileAppLinkTypePageDTO Page { get; set; }
        public MobileAppLinkTypeEmailDTO Email { get; set; }
        public MobileAppLinkTypePhoneCallDTO PhoneCall { get; set; }
        public MobileAppLinkTypeLocationDTO Location { get; set; }
    }
}

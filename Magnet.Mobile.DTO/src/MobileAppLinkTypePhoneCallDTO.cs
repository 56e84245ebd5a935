/*
 * Phone call link payload holding only the phone number string.
 */
namespace Magnet.Mobile.DTO
{
    public class MobileAppLinkTypePhoneCallDTO
    {
        public string Phone { get; set; }
    }
}

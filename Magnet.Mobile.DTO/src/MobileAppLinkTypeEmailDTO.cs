/*
 * Email link payload holding the recipient address, subject and body.
 */
namespace Magnet.Mobile.DTO
{
    public class MobileAppLinkTypeEmailDTO
    {
        public string ToAdress { get; set; }

        public string Subject { get; set; }

        public string Body { get; set; }
    }
}

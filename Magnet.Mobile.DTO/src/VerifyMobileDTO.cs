/*
 * Pairs a session token with a customer profile.
 */
namespace Magnet.Mobile.DTO
{
    public class VerifyMobileDTO
    {
        public string SessionToken { get; set; }
        public ProfileDTO Profile { get; set; }
    }
}

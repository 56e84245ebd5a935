/*
 * A payment redirect URL plus the success and fail URLs.
 */
namespace Magnet.Mobile.DTO
{
    public class RedirectPaymentDTO
    {
        public string RedirectUrl { get; set; }
        public string SuccessUrl { get; set; }
        public string FailUrl { get; set; }
    }
}

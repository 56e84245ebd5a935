/*
 * A customer's profile: name, contact details, an optional birth date, the mobile validation and
 * marketing consent flags, and the point balance.
 */
namespace Magnet.Mobile.DTO
{
    using System;

    public class ProfileDTO
    {
        public string FullName { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        public DateTime? BirthDate { get; set; }
        public bool IsMobileValidated { get; set; }
        public bool IsEmailMarketingAllowed { get; set; }
        public bool IsSmsMarketingAllowed { get; set; }
        public decimal Points { get; set; }
    }
}

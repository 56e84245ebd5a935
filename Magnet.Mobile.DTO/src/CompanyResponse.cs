/*
 * A BaseResponse with the company settings, an update notice and the user profile.
 */
namespace Magnet.Mobile.DTO
{
    public class CompanyResponse : BaseResponse
    {
        CompanyDTO _company;
        public CompanyDTO Company
        {
            // Returns a new empty CompanyDTO when none was set, so Company is never null, while
            // Update and Profile can be.
            get
            {
                if (_company == null)
                {
                    _company = new CompanyDTO();
                }
                return _company;
            }
            set => _company = value;
        }
        public UpdateDTO Update { get; set; }
        public ProfileDTO Profile { get; set; }

        public CompanyResponse()
        {
        }

        public CompanyResponse(ushort errorCode, string message = null) : base(errorCode, message)
        {
        }
    }
}

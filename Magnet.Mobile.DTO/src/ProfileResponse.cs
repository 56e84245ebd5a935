/*
 * A BaseResponse with the customer's profile, which is not lazily created and can be null.
 */
namespace Magnet.Mobile.DTO
{
    public class ProfileResponse : BaseResponse
    {
        public ProfileDTO Profile { get; set; }

        public ProfileResponse()
        {
        }

        public ProfileResponse(ushort errorCode, string message = null) : base(errorCode, message)
        {
        }
    }
}

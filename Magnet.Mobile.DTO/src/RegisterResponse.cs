/*
 * A BaseResponse for registration that adds a customer status byte, a session token and the
 * profile.
 */
namespace Magnet.Mobile.DTO
{
    public class RegisterResponse : BaseResponse
    {
        public RegisterResponse()
        {
        }

        public RegisterResponse(ushort errorCode, string message = null) : base(errorCode, message)
        {
        }

        public byte CustomerStatus { get; set; }
        public string SessionToken { get; set; }
        public ProfileDTO Profile { get; set; }
    }
}

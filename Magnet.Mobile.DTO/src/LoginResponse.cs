/*
 * A BaseResponse that adds a session token and a profile to the error code and message.
 */
namespace Magnet.Mobile.DTO
{
    public class LoginResponse : BaseResponse
    {
        public LoginResponse()
        {
        }

        public LoginResponse(ushort errorCode, string message = null) : base(errorCode, message)
        {
        }

        public string SessionToken { get; set; }
        public ProfileDTO Profile { get; set; }
    }
}

/*
 * Replies from customer account calls. LoginResponse and RegisterResponse return a session token
 * with a ProfileDTO, and ProfileResponse returns only the profile. None of them initializes
 * Profile, so it can be null, for example on an error reply built with the errorCode constructor.
 */
namespace Magnet.Mobile.DTO
{
    public class LoginResponse:BaseResponse
    {
        #region ctor

        public LoginResponse()
        {
            
        }

        public LoginResponse(ushort errorCode, string message = null) : base(errorCode, message)
        {
        }

        #endregion

        #region Properties

        public string SessionToken { get; set; }
        public ProfileDTO Profile { get; set; }

        #endregion
    }

    public class ProfileDTO
    {
        #region ctor

        public ProfileDTO()
        {
            
        }

        #endregion

        #region Properties

        public string FullName { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        /// <summary>
        /// Points balance as a decimal, so fractional points are kept.
        /// </summary>
        public decimal Points { get; set; }

        #endregion
    }

    public class ProfileResponse : BaseResponse
    {
        #region ctor

        public ProfileResponse()
        {

        }

        public ProfileResponse(ushort errorCode, string message = null)
            : base(errorCode, message)
        {
        }

        #endregion

        #region Properties

        public ProfileDTO Profile { get; set; }

        #endregion
    }

    public class RegisterResponse:BaseResponse
    {
        #region ctor

        public RegisterResponse()
        {

        }

        public RegisterResponse(ushort errorCode, string message = null)
            : base(errorCode, message)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Raw byte matching the CustomerStatus enum. For example, 3 means the account still waits
        /// for SMS activation, so the token alone may not mean an active account.
        /// </summary>
        public byte CustomerStatus { get; set; }
        public string SessionToken { get; set; }
        public ProfileDTO Profile { get; set; }

        #endregion
    }
}

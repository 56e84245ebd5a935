/*
 * Base of every reply type shown. The default constructor sets ErrorCode to zero, and the other
 * constructor stores a given code and an optional message.
 */
namespace Magnet.Mobile.DTO
{
    public class BaseResponse
    {
        #region ctor

        public BaseResponse()
        {
            ErrorCode = 0;
        }

        public BaseResponse(ushort errorCode, string message = null)
        {
            ErrorCode = errorCode;
            Message = message;
        }

        #endregion

        #region Properties

        public ushort ErrorCode { get; set; }
        public string Message { get; set; }

        #endregion
    }
}

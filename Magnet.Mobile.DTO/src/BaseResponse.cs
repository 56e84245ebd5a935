/*
 * Common result shape of an error code and an optional message, plus a generic subclass that adds
 * a typed Data payload.
 */
namespace Magnet.Mobile.DTO
{
    public class BaseResponse
    {
        public BaseResponse()
        {
            // Subclasses' parameterless constructors reach this one implicitly, so they also start
            // with ErrorCode 0.
            ErrorCode = 0;
        }

        public BaseResponse(ushort errorCode, string message = null)
        {
            ErrorCode = errorCode;
            Message = message;
        }

        public ushort ErrorCode { get; set; }
        public string Message { get; set; }
    }

    public class BaseResponse<T> : BaseResponse
    {
        public T Data { get; set; }
    }
}

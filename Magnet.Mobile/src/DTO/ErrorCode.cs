/*
 * Codes carried in BaseResponse.ErrorCode as a ushort. Zero has no member here, so casting a
 * success code gives an unnamed value.
 */
namespace Magnet.Mobile.DTO
{
    public enum ErrorCode:ushort
    {
        /// <summary>
        /// Numbers are grouped with gaps, such as 2 and 6 to 9, so they do not form a range.
        /// </summary>
        Generic = 1,
        InvalidEmail = 3,
        InvalidMobilNumber = 4,
        InvalidActivationCode = 5,
        MobileNumberAlreadyRegistered = 10,
        EmailAlreadyRegistered = 11,
        InvalidCredentials = 20,
        InvalidSession = 21,
        InvalidCart = 22,
        Closed = 30,
        OutOfWorkingTime = 31,
        InvalidDeliveryAddress = 32,
        InvalidDeliveryMinAmount = 33,
        InvalidDeliveryPayment = 34,
        InsufficientPoints = 35,
        CreditCardPaymentFailed = 40
    }
}

/*
 * Numeric error codes grouped roughly by tens: input checks from 1, registration and validation
 * from 10, session and cart from 20, ordering from 30, card payment from 40, address at 50 and
 * order code at 60. Survey and capacity codes sit far above, at 6000 and 7000.
 */
namespace Magnet.Mobile.DTO
{
    /// <summary>
    /// The base type is ushort, not byte, because 6000 and 7000 exceed 255.
    /// </summary>
    public enum ErrorCode : ushort
    {
        Generic = 1,

        /// <summary>
        /// The numbers skip values such as 2, so compare codes by member rather than assuming they
        /// are contiguous.
        /// </summary>
        InvalidEmail = 3,

        InvalidMobilNumber = 4,

        InvalidActivationCode = 5,

        MobileNumberAlreadyRegistered = 10,

        EmailAlreadyRegistered = 11,

        MobileValidationRequired = 12,

        EmailValidationRequired = 13,

        InvalidCredentials = 20,

        InvalidSession = 21,

        InvalidCart = 22,

        Closed = 30,

        OutOfWorkingTime = 31,

        InvalidDeliveryAddress = 32,

        InvalidDeliveryMinAmount = 33,

        InvalidDeliveryPayment = 34,

        InsufficientPoints = 35,

        MenuUpdated = 36,

        InvalidCouponCode = 37,

        CreditCardPaymentFailed = 40,

        CreditCardPaymentRequiresRedirect = 45,

        AddressValidationFailed = 50,

        InvalidOrderCode = 60,

        SurveyAlreadyCompleted = 6000,

        RestaurantIsOutOfCapacity = 7000
    }
}

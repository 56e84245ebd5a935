/*
 * Defines the numeric codes for card, device, customer, validation, error, configuration, order,
 * payment and unit values, each enum with an explicit underlying type from byte to int. Every enum
 * here except MobileConfiguration numbers its members from 1, so an unset value of 0 matches no
 * named member.
 */
namespace Magnet.Mobile.DTO
{
    public enum CreditCardType
    {
        Visa = 1,
        MasterCard = 2,
        AmericanExpress = 3,
        Discover = 4,
        DinersClub = 5,
        Unknown = 6
    }
    public enum DeviceType : byte
    {
        iPhone = 1,
        Android = 2
    }
    public enum CustomerStatus : byte
    {
        Active = 1,
        WaitingForEmailActivation = 2,
        WaitingForSmsActivation = 3
    }
    public enum EmailValidationType : byte
    {
        Register = 1,
        LostPassword = 2
    }
    /// <summary>
    /// Values are grouped in bands of ten: 1 to 5 for input checks, 10 to 13 for registration, 20
    /// to 22 for session and cart, 30 to 37 for ordering, then 40, 50 and 60.
    /// </summary>
    public enum ErrorCode : ushort
    {
        Generic = 1,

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

        AddressValidationFailed = 50,

        InvalidOrderCode = 60
    }
    /// <summary>
    /// Keys are grouped by hundreds: 3000 for tracking, 3100 to 3102 for category display, 3200 to
    /// 3202 for product list display.
    /// </summary>
    public enum MobileConfiguration : int
    {
        TrackerID = 3000,

        BrowseCategory = 3100,
        CategoryStyle = 3101,
        ShowCategoryImage = 3102,

        ShowProductListImage = 3200,
        ShowProductListDescription = 3201,
        ShowProductsAsGrid = 3202
    }
    public enum OrderMethod : int
    {
        Delivery = 1,
        Pickup = 2,
        EatIn = 3,
        TableOrder = 4
    }
    public enum OrderStatus : int
    {
        Pending = 1,
        Accepted = 2,
        Rejected = 3
    }
    public enum PaymentMethodType : byte
    {
        RewardPoints = 1,
        Manual = 2,
        External = 3,
        CreditCard = 4
    }
    public enum PaymentStatus : int
    {
        Pending = 1,
        Authorized = 2,
        Paid = 3,
        Refunded = 4,
        PartiallyRefunded = 5,
        Voided = 6,
        Processing = 7,
        Failed = 8
    }
    /// <summary>
    /// Uses the same values as EmailValidationType: Register is 1 and LostPassword is 2 in both.
    /// </summary>
    public enum SmsValidationType : byte
    {
        Register = 1,
        LostPassword = 2
    }
    public enum UnitSystem : int
    {
        Metric = 1,
        Imperial = 2
    }
}

/*
 * Three checkout account options, numbered 1 to 3, from guest only to registration required.
 */
namespace Magnet.Mobile.DTO
{
    public enum CheckoutRegistrationType
    {
        GuestOnly = 1,
        RegistrationOptional = 2,
        RegistrationRequired = 3
    }
}

/*
 * Flags for card entry: whether holder and postal code are required and whether saving the card is
 * allowed.
 */
namespace Magnet.Mobile.DTO
{
    public class PaymentMethodConfigurationDTO
    {
        public bool IsCreditCardHolderRequired { get; set; }
        public bool IsCreditCardPostalCodeRequired { get; set; }
        public bool IsSaveCreditCardEnabled { get; set; }
    }
}

/*
 * Gathers what checkout needs in one object: saved addresses and cards, payment and delivery
 * options, order date choices, tip settings, point settings and the cart.
 */
namespace Magnet.Mobile.DTO
{
    using System.Collections.Generic;

    public class CheckoutDTO
    {
        public List<CustomerAddressDTO> CustomerAddresses { get; set; }
        public CheckoutOrderDateDTO OrderDate { get; set; }
        public List<PaymentMethodDTO> PaymentMethods { get; set; }
        public List<CustomerCreditCardDTO> CreditCards { get; set; }
        public bool PointEnabled { get; set; }
        public decimal MinOrderPoint { get; set; }
        public decimal Points { get; set; }
        public CartDTO Cart { get; set; }
        public List<DeliveryOptionDTO> DeliveryOptions { get; set; }
        public CheckoutTipDTO Tip { get; set; }
    }
}

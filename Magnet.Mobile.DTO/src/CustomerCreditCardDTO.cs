/*
 * A stored card: holder, last four digits, expiry year and month, token, card type, and the
 * restaurant, customer and payment method it belongs to.
 */
namespace Magnet.Mobile.DTO
{
    public class CustomerCreditCardDTO
    {
        public int ID { get; set; }
        public int RestaurantID { get; set; }
        public int CustomerID { get; set; }
        public string CardHolder { get; set; }
        public string Last4 { get; set; }
        public short ExpireYear { get; set; }
        public short ExpireMonth { get; set; }
        public string Token { get; set; }
        public CreditCardType CreditCardType { get; set; }
        public int PaymentMethodID { get; set; }
    }
}

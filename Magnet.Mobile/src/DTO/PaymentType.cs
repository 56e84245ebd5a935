/*
 * Payment methods as bytes: 1 reward points, 2 cash on delivery, 3 PayPal, 4 credit card.
 */
namespace Magnet.Mobile.DTO
{
    public enum PaymentType:byte
    {
        RewardPoints = 1,
        CashOnDelivery = 2,
        PayPal = 3,
        CreditCard = 4
    }
}

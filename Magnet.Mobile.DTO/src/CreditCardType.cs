/*
 * Card brands numbered 1 to 6, with Unknown last. An unset value of 0 matches no member.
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
}

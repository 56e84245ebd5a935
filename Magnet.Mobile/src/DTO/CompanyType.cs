/*
 * Kinds of company, stored as a byte: 1 is cafe or restaurant, 2 is grocery.
 */
namespace Magnet.Mobile.DTO
{
    public enum CompanyType:byte
    {
        CafeOrRestaurant = 1,
        Grocery = 2
    }
}

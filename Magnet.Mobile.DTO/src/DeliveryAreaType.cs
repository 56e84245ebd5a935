/*
 * Three ways a delivery area is defined: map, postal code or district.
 */
namespace Magnet.Mobile.DTO
{
    public enum DeliveryAreaType
    {
        Map = 1,
        PostalCode = 2,
        District = 3
    }
}

/*
 * Kinds of address, numbered explicitly from 1 to 3.
 */
namespace Magnet.Mobile.DTO
{
    public enum AddressType
    {
        Home = 1,
        Work = 2,
        Campus = 3
    }
}

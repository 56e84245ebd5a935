/*
 * Supported countries as int codes: 1 Turkey, 2 Great Britain, 3 United States.
 */
namespace Magnet.Mobile.DTO
{
    public enum CountryCode:int
    {
        TR = 1,
        GB = 2,
        US = 3
    }
}

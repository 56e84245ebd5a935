/*
 * Fixed numbers from 1 to 11 for each part of an address.
 */
namespace Magnet.Mobile.DTO
{
    public enum AddressFieldType
    {
        Street1 = 1,
        Street2 = 2,
        Street3 = 3,

        PostalCode = 4,
   
        /// <summary>
        /// State, city and district each have both an ID member and a Name member.
        /// </summary>
        StateProvinceID = 5,
        StateProvinceName = 6,

        CityTownID = 7,
        CityTownName = 8,

        DistrictID = 9,
        DistrictName = 10,

        Directions = 11
    }
}

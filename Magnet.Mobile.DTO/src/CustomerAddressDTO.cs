/*
 * A saved customer address with street lines, state, city and district each as a nullable ID plus
 * a name, postal code, directions, phone and validity flags.
 */
namespace Magnet.Mobile.DTO
{
    public class CustomerAddressDTO
    {
        public int ID { get; set; }
        public AddressType AddressType { get; set; }
        public string Street1 { get; set; }
        public string Street2 { get; set; }
        public string Street3 { get; set; }
        public int? StateProvinceID { get; set; }
        public string StateProvinceName { get; set; }
        public int? CityTownID { get; set; }
        public string CityTownName { get; set; }
        public int? DistrictID { get; set; }
        public string DistrictName { get; set; }
        public string PostalCode { get; set; }
        public string Directions { get; set; }
        public string Phone { get; set; }
        /// <summary>
        /// The three validity flags are set apart from each other; nothing here derives one from
        /// another.
        /// </summary>
        public bool IsValid { get; set; }
        public bool IsValidMinAmount { get; set; }
        public bool IsValidHours { get; set; }
    }
}

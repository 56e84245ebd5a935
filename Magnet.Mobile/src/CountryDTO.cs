namespace Magnet.Mobile
{
    /// <summary>
    /// Country entry; Code is a string, separate from the int CountryCode enum.
    /// </summary>
    public class CountryDTO
    {
        #region ctor

        public CountryDTO()
        {
            
        }

        #endregion

        #region Properties

        public int ID { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        /// <summary>
        /// International dialling code, e.g. "1".
        /// </summary>
        public string PhoneCode { get; set; }
        /// <summary>
        /// Patterns that a mobile number, a phone number and a postal code must match; empty accepts any.
        /// </summary>
        public string MobileRegEx { get; set; }
        public string PhoneRegEx { get; set; }
        public string PostalCodeRegEx { get; set; }
        public System.Collections.Generic.List<Magnet.Mobile.DTO.CountryAddressConfigurationDTO> AddressConfiguration { get; set; }

        #endregion
    }
}

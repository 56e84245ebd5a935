namespace Magnet.Mobile.DTO
{
    /// <summary>
    /// Whether an address field is shown and required for a country.
    /// </summary>
    public class CountryAddressConfigurationDTO
    {
        public AddressFieldType AddressFieldType { get; set; }
        /// <summary>
        /// AddressFieldType as the byte that the address pages compare.
        /// </summary>
        public byte FieldID => (byte)AddressFieldType;
        public bool IsVisible { get; set; }
        public bool IsRequired { get; set; }
    }
}

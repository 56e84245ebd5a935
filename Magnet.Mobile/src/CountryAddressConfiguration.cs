namespace Magnet.Mobile
{
    /// <summary>
    /// Address fields of a country's address configuration, compared as a byte with
    /// CountryAddressConfigurationDTO.FieldID. The values are those of DTO.AddressFieldType:
    /// StateProvince, CityTown and District are the fields picked from a list, State and City
    /// the ones typed as text.
    /// </summary>
    public enum CountryAddressConfiguration : byte
    {
        Street1 = 1,
        Street2 = 2,
        Street3 = 3,
        PostalCode = 4,
        StateProvince = 5,
        State = 6,
        CityTown = 7,
        City = 8,
        District = 9,
        Directions = 11
    }
}

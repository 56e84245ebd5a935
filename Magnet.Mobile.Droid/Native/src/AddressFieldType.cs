namespace Magnet.Mobile
{
	/// <summary>
	/// Address field type.
	/// </summary>
	public enum AddressFieldType
	{
		/// <summary>
		/// Street 1
		/// </summary>
		Street1 = 1,

		/// <summary>
		/// Street 2
		/// </summary>
		Street2 = 2,

		/// <summary>
		/// Street 3
		/// </summary>
		Street3 = 3,

		/// <summary>
		/// Postal code
		/// </summary>
		PostalCode = 4,

		/// <summary>
		/// State, province ID
		/// </summary>
		StateProvinceID = 5,

		/// <summary>
		/// State, province name
		/// </summary>
		StateProvinceName = 6,

		/// <summary>
		/// City, town ID
		/// </summary>
		CityTownID = 7,

		/// <summary>
		/// City, town name
		/// </summary>
		CityTownName = 8,

		/// <summary>
		/// District ID
		/// </summary>
		DistrictID = 9,

		/// <summary>
		/// District name
		/// </summary>
		DistrictName = 10,

		/// <summary>
		/// Directions.
		/// </summary>
		Directions = 11
	}
}

/*
 * Models British addresses. GbAddressDTO holds one address with city, postcode, street and phone,
 * and GbAddressListResponse returns a list of them that is created empty on first read.
 * GbAdressResponse returns a single address that can be null. Both replies inherit ErrorCode and
 * Message from BaseResponse.
 */
namespace Magnet.Mobile.DTO
{
    public class GbAddressDTO
    {
        #region ctor

        public GbAddressDTO()
        {
            
        }

        #endregion

        #region Properties

        public int ID { get; set; }
        public byte AddressType { get; set; }
        public string City { get; set; }
        public string PostCode { get; set; }
        public string StreetCode { get; set; }
        public string StreetAddress { get; set; }
        public string Phone { get; set; }
        /// <summary>
        /// IsValid arrives with the address; nothing here computes it from the other fields.
        /// </summary>
        public bool IsValid { get; set; }

        #endregion
    }

    public class GbAddressListResponse : BaseResponse
    {
        #region Members

        private System.Collections.Generic.List<GbAddressDTO> _addresses;

        #endregion

        #region ctor

        public GbAddressListResponse()
        {
        }

        public GbAddressListResponse(ushort errorCode, string message = null)
            : base(errorCode, message)
        {
        }

        #endregion

        #region Properties

        public System.Collections.Generic.List<GbAddressDTO> Addresses
        {
            get
            {
                // A reply without addresses reads as an empty list rather than null. Setting null
                // is undone on the next read.
                if (_addresses == null)
                {
                    _addresses = new System.Collections.Generic.List<GbAddressDTO>();
                }
                return _addresses;
            }
            set { _addresses = value; }
        }

        #endregion
    }

    /// <summary>
    /// The type name is spelled GbAdress, unlike GbAddressDTO; references must use this exact
    /// spelling.
    /// </summary>
    public class GbAdressResponse : BaseResponse
    {
        #region ctor

        public GbAdressResponse()
        {
            
        }

        public GbAdressResponse(ushort errorCode, string message = null)
            : base(errorCode, message)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Not initialized, so it stays null when the reply carries no address, as on an error.
        /// </summary>
        public GbAddressDTO Address { get; set; }

        #endregion
    }
}

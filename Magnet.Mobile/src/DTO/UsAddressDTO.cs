/*
 * Models US addresses with city, state, zip code, street, a detail line and phone.
 * UsAddressListResponse returns a list of them that is created empty on first read.
 * UsAdressResponse returns a single address, which stays null when absent. Both replies inherit
 * ErrorCode and Message from BaseResponse.
 */
namespace Magnet.Mobile.DTO
{
    public class UsAddressDTO
    {
        #region ctor

        public UsAddressDTO()
        {
            
        }

        #endregion

        #region Properties

        public int ID { get; set; }
        public byte AddressType { get; set; }
        public string City { get; set; }
        /// <summary>
        /// The state is kept as an ID and a name, the same pair that UsStateDTO carries.
        /// </summary>
        public int StateID { get; set; }
        public string StateName { get; set; }
        public string ZipCode { get; set; }
        public string StreetAddress { get; set; }
        public string AddressDetail { get; set; }
        public string Phone { get; set; }
        /// <summary>
        /// IsValid arrives with the address; nothing here derives it from the other fields.
        /// </summary>
        public bool IsValid { get; set; }

        #endregion
    }

    public class UsAddressListResponse : BaseResponse
    {
        #region Members

        private System.Collections.Generic.List<UsAddressDTO> _addresses;

        #endregion

        #region ctor

        public UsAddressListResponse()
        {
        }

        public UsAddressListResponse(ushort errorCode, string message = null)
            : base(errorCode, message)
        {
        }

        #endregion

        #region Properties

        public System.Collections.Generic.List<UsAddressDTO> Addresses
        {
            get
            {
                // A reply without addresses reads as an empty list instead of null. Setting null
                // is undone on the next read.
                if (_addresses == null)
                {
                    _addresses = new System.Collections.Generic.List<UsAddressDTO>();
                }
                return _addresses;
            }
            set { _addresses = value; }
        }

        #endregion
    }

    public class UsAdressResponse : BaseResponse
    {
        #region ctor

        public UsAdressResponse()
        {
            
        }

        public UsAdressResponse(ushort errorCode, string message = null)
            : base(errorCode, message)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Not initialized, so it is null when no address is returned.
        /// </summary>
        public UsAddressDTO Address { get; set; }

        #endregion
    }
}

/*
 * Models Turkish addresses, located by city, county and district, each given as an ID and a name,
 * plus street text, directions and phone. TrAddressListResponse returns a list of them that is
 * created empty on first read. TrAdressResponse returns one address, which stays null when absent.
 * Both inherit ErrorCode and Message.
 */
namespace Magnet.Mobile.DTO
{
    public class TrAddressDTO
    {
        #region ctor

        public TrAddressDTO()
        {
            
        }

        #endregion

        #region Properties

        public int ID { get; set; }
        public byte AddressType { get; set; }
        /// <summary>
        /// Each level keeps both an ID and a display name. The city, county and district list
        /// replies carry the same ID and Name pairs.
        /// </summary>
        public int CityID { get; set; }
        public string CityName { get; set; }
        public int CountyID { get; set; }
        public string CountyName { get; set; }
        public int DistrictID { get; set; }
        public string DistrictName { get; set; }
        public string StreetAddress { get; set; }
        public string Directions { get; set; }
        public string Phone { get; set; }
        public bool IsValid { get; set; }

        #endregion
    }

    public class TrAddressListResponse : BaseResponse
    {
        #region Members

        private System.Collections.Generic.List<TrAddressDTO> _addresses;

        #endregion

        #region ctor

        public TrAddressListResponse()
        {
        }

        public TrAddressListResponse(ushort errorCode, string message = null)
            : base(errorCode, message)
        {
        }

        #endregion

        #region Properties

        public System.Collections.Generic.List<TrAddressDTO> Addresses
        {
            get
            {
                // A missing list becomes an empty one on first read, so a reply with no saved
                // addresses iterates as zero items.
                if (_addresses == null)
                {
                    _addresses = new System.Collections.Generic.List<TrAddressDTO>();
                }
                return _addresses;
            }
            set { _addresses = value; }
        }

        #endregion
    }

    public class TrAdressResponse : BaseResponse
    {
        #region ctor

        public TrAdressResponse()
        {
            
        }

        public TrAdressResponse(ushort errorCode, string message = null)
            : base(errorCode, message)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Not initialized; null when the reply has no address, as on an error.
        /// </summary>
        public TrAddressDTO Address { get; set; }

        #endregion
    }
}

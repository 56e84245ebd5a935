/*
 * Lists Turkish delivery areas by city, county and district name, with a minimum amount per area.
 * TrDeliveryAreaListResponse holds them in a list created empty on first read.
 */
namespace Magnet.Mobile.DTO
{
    public class TrDeliveryAreaDTO
    {
        #region ctor

        public TrDeliveryAreaDTO()
        {
            
        }

        #endregion

        #region Properties

        /// <summary>
        /// Areas carry names only, without the city, county and district IDs that TrAddressDTO has.
        /// </summary>
        public string CityName { get; set; }
        public string CountyName { get; set; }
        public string DistrictName { get; set; }
        /// <summary>
        /// Decimal minimum amount for this district, for example 25.00.
        /// </summary>
        public decimal MinAmount { get; set; }

        #endregion
    }

    public class TrDeliveryAreaListResponse : BaseResponse
    {
        #region Members

        private System.Collections.Generic.List<TrDeliveryAreaDTO> _deliveryAreas;

        #endregion

        #region ctor

        public TrDeliveryAreaListResponse()
        {
        }

        public TrDeliveryAreaListResponse(ushort errorCode, string message = null)
            : base(errorCode, message)
        {
        }

        #endregion

        #region Properties

        public System.Collections.Generic.List<TrDeliveryAreaDTO> DeliveryAreas
        {
            get
            {
                // Never returns null. A null set through the setter becomes a new empty list on
                // the next read.
                if (_deliveryAreas == null)
                {
                    _deliveryAreas = new System.Collections.Generic.List<TrDeliveryAreaDTO>();
                }
                return _deliveryAreas;
            }
            set { _deliveryAreas = value; }
        }

        #endregion
    }
}

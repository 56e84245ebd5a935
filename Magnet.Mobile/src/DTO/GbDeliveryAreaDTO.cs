/*
 * Lists British delivery areas. Each GbDeliveryAreaDTO pairs a postcode and a name with a minimum
 * amount, and GbDeliveryAreaListResponse holds them in a list created empty on first read.
 */
namespace Magnet.Mobile.DTO
{
    public class GbDeliveryAreaDTO
    {
        #region ctor

        public GbDeliveryAreaDTO()
        {
            
        }

        #endregion

        #region Properties

        public string PostCode { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Decimal minimum amount for this area, for example 10.00.
        /// </summary>
        public decimal MinAmount { get; set; }

        #endregion
    }

    public class GbDeliveryAreaListResponse : BaseResponse
    {
        #region Members

        private System.Collections.Generic.List<GbDeliveryAreaDTO> _deliveryAreas;

        #endregion

        #region ctor

        public GbDeliveryAreaListResponse()
        {
        }

        public GbDeliveryAreaListResponse(ushort errorCode, string message = null)
            : base(errorCode, message)
        {
        }

        #endregion

        #region Properties

        public System.Collections.Generic.List<GbDeliveryAreaDTO> DeliveryAreas
        {
            get
            {
                // Never returns null. Assigning null through the setter is replaced with a new
                // empty list on the next read.
                if (_deliveryAreas == null)
                {
                    _deliveryAreas = new System.Collections.Generic.List<GbDeliveryAreaDTO>();
                }
                return _deliveryAreas;
            }
            set { _deliveryAreas = value; }
        }

        #endregion
    }
}

/*
 * Lists US delivery areas, each a zip code with a minimum amount. UsDeliveryAreaListResponse holds
 * them in a list created empty on first read.
 */
namespace Magnet.Mobile.DTO
{
    public class UsDeliveryAreaDTO
    {
        #region ctor

        public UsDeliveryAreaDTO()
        {
            
        }

        #endregion

        #region Properties

        /// <summary>
        /// Areas are identified by zip code alone, with no state or city.
        /// </summary>
        public string ZipCode { get; set; }
        public decimal MinAmount { get; set; }

        #endregion
    }

    public class UsDeliveryAreaListResponse : BaseResponse
    {
        #region Members

        private System.Collections.Generic.List<UsDeliveryAreaDTO> _deliveryAreas;

        #endregion

        #region ctor

        public UsDeliveryAreaListResponse()
        {
        }

        public UsDeliveryAreaListResponse(ushort errorCode, string message = null)
            : base(errorCode, message)
        {
        }

        #endregion

        #region Properties

        public System.Collections.Generic.List<UsDeliveryAreaDTO> DeliveryAreas
        {
            get
            {
                // Never returns null. A null set through the setter becomes a new empty list on
                // the next read.
                if (_deliveryAreas == null)
                {
                    _deliveryAreas = new System.Collections.Generic.List<UsDeliveryAreaDTO>();
                }
                return _deliveryAreas;
            }
            set { _deliveryAreas = value; }
        }

        #endregion
    }
}

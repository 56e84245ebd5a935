/*
 * Returns Turkish districts as ID and name pairs. TrDistrictListResponse creates an empty list on
 * first read, so a reply without districts iterates as zero items.
 */
using Magnet.Mobile.DTO;

namespace Magnet.Mobile.DTO
{
    /// <summary>
    /// No constructor is declared, so the implicit parameterless one is used.
    /// </summary>
    public class TrDistrictDTO
    {
        #region Properties

        public int ID { get; set; }
        public string Name { get; set; }

        #endregion
    }

    public class TrDistrictListResponse : BaseResponse
    {
        #region Members

        private System.Collections.Generic.List<TrDistrictDTO> _districts;

        #endregion

        #region ctor

        public TrDistrictListResponse()
        {
        }

        /// <summary>
        /// Error form; Districts stays empty unless it is set.
        /// </summary>
        public TrDistrictListResponse(ushort errorCode, string message = null)
            : base(errorCode, message)
        {
        }

        #endregion

        #region Properties

        public System.Collections.Generic.List<TrDistrictDTO> Districts
        {
            get
            {
                if (_districts == null)
                {
                    _districts = new System.Collections.Generic.List<TrDistrictDTO>();
                }
                return _districts;
            }
            set { _districts = value; }
        }

        #endregion
    }
}

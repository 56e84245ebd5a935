/*
 * Returns Turkish cities as ID and name pairs. TrCityListResponse creates an empty list on first
 * read, so a reply without cities iterates as zero items.
 */
using Magnet.Mobile.DTO;

namespace Magnet.Mobile.DTO
{
    /// <summary>
    /// No constructor is declared, so the implicit parameterless one is used.
    /// </summary>
    public class TrCityDTO
    {
        #region Properties

        public int ID { get; set; }
        public string Name { get; set; }

        #endregion
    }

    public class TrCityListResponse : BaseResponse
    {
        #region Members

        private System.Collections.Generic.List<TrCityDTO> _cities;

        #endregion

        #region ctor

        public TrCityListResponse()
        {
        }

        /// <summary>
        /// Error form; Cities stays empty unless it is set.
        /// </summary>
        public TrCityListResponse(ushort errorCode, string message = null)
            : base(errorCode, message)
        {
        }

        #endregion

        #region Properties

        public System.Collections.Generic.List<TrCityDTO> Cities
        {
            get
            {
                if (_cities == null)
                {
                    _cities = new System.Collections.Generic.List<TrCityDTO>();
                }
                return _cities;
            }
            set { _cities = value; }
        }

        #endregion
    }
}

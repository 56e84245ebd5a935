/*
 * Returns Turkish counties as ID and name pairs. TrCountyListResponse creates an empty list on
 * first read, so a reply without counties iterates as zero items.
 */
using Magnet.Mobile.DTO;

namespace Magnet.Mobile.DTO
{
    /// <summary>
    /// No constructor is declared, so the implicit parameterless one is used.
    /// </summary>
    public class TrCountyDTO
    {
        #region Properties

        public int ID { get; set; }
        public string Name { get; set; }

        #endregion
    }

    public class TrCountyListResponse : BaseResponse
    {
        #region Members

        private System.Collections.Generic.List<TrCountyDTO> _counties;

        #endregion

        #region ctor

        public TrCountyListResponse()
        {
        }

        /// <summary>
        /// Error form; Counties stays empty unless it is set.
        /// </summary>
        public TrCountyListResponse(ushort errorCode, string message = null)
            : base(errorCode, message)
        {
        }

        #endregion

        #region Properties

        public System.Collections.Generic.List<TrCountyDTO> Counties
        {
            get
            {
                if (_counties == null)
                {
                    _counties = new System.Collections.Generic.List<TrCountyDTO>();
                }
                return _counties;
            }
            set { _counties = value; }
        }

        #endregion
    }
}

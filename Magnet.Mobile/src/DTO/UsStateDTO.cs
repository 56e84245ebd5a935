/*
 * Returns US states as ID and name pairs. UsStateListResponse creates an empty list on first read,
 * so a reply without states iterates as zero items.
 */
using Magnet.Mobile.DTO;

namespace Magnet.Mobile.DTO
{
    /// <summary>
    /// No constructor is declared, so the implicit parameterless one is used.
    /// </summary>
    public class UsStateDTO
    {
        #region Properties

        public int ID { get; set; }
        public string Name { get; set; }

        #endregion
    }

    public class UsStateListResponse : BaseResponse
    {
        #region Members

        private System.Collections.Generic.List<UsStateDTO> _states;

        #endregion

        #region ctor

        public UsStateListResponse()
        {
        }

        /// <summary>
        /// Error form; States stays empty unless it is set.
        /// </summary>
        public UsStateListResponse(ushort errorCode, string message = null)
            : base(errorCode, message)
        {
        }

        #endregion

        #region Properties

        public System.Collections.Generic.List<UsStateDTO> States
        {
            get
            {
                if (_states == null)
                {
                    _states = new System.Collections.Generic.List<UsStateDTO>();
                }
                return _states;
            }
            set { _states = value; }
        }

        #endregion
    }
}

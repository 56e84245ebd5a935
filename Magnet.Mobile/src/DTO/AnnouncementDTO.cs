/*
 * Carries announcements from the server. Each AnnouncementDTO holds an ID and a title, and
 * AnnouncementListResponse wraps a list of them with the ErrorCode and Message inherited from
 * BaseResponse.
 */
using Magnet.Mobile.DTO;

namespace Magnet.Mobile.DTO
{
    public class AnnouncementDTO
    {
        #region ctor

        public AnnouncementDTO()
        {
            
        }

        #endregion

        #region Properties

        public int ID { get; set; }
        public string Title { get; set; }

        #endregion
    }

    public class AnnouncementListResponse : BaseResponse
    {
        #region Members

        private System.Collections.Generic.List<AnnouncementDTO> _announcements;

        #endregion

        #region ctor

        public AnnouncementListResponse()
        {
        }

        /// <summary>
        /// Error form of the reply; Announcements stays unset until it is first read.
        /// </summary>
        public AnnouncementListResponse(ushort errorCode, string message = null)
            : base(errorCode, message)
        {
        }

        #endregion

        #region Properties

        public System.Collections.Generic.List<AnnouncementDTO> Announcements
        {
            get
            {
                // A missing list becomes an empty one on first read, so callers never get null. A
                // null set through the setter is replaced on the next read.
                if (_announcements == null)
                {
                    _announcements = new System.Collections.Generic.List<AnnouncementDTO>();
                }
                return _announcements;
            }
            set { _announcements = value; }
        }

        #endregion
    }
}

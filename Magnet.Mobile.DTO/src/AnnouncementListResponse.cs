/*
 * A BaseResponse that carries a list of announcements and has the same two constructors as its
 * base.
 */
namespace Magnet.Mobile.DTO
{
    using System.Collections.Generic;

    public class AnnouncementListResponse : BaseResponse
    {
        List<AnnouncementDTO> _announcements;

        public List<AnnouncementDTO> Announcements
        {
            // Creates the list on first read, so the getter never returns null; assigning null
            // only makes the next read create a fresh empty list.
            get
            {
                if (_announcements == null)
                {
                    _announcements = new List<AnnouncementDTO>();
                }

                return _announcements;
            }
            set => _announcements = value;
        }

        public AnnouncementListResponse()
        {
        }

        public AnnouncementListResponse(ushort errorCode, string message = null) : base(errorCode, message)
        {
        }
    }
}

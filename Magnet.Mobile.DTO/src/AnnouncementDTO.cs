/*
 * Holds an announcement's numeric ID and its title text.
 */
namespace Magnet.Mobile.DTO
{
    public class AnnouncementDTO
    {
        public int ID { get; set; }
        public string Title { get; set; }
    }
}

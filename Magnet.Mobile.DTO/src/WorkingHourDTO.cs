/*
 * Hours for one DayOfWeek byte. The two Mid values are nullable, while the outer OpenHour and
 * CloseHour are always present.
 */
namespace Magnet.Mobile.DTO
{
    public class WorkingHourDTO
    {
        public byte DayOfWeek { get; set; }

        public long OpenHour { get; set; }

        public long? CloseHourMid { get; set; }

        public long? OpenHourMid { get; set; }

        public long CloseHour { get; set; }
    }
}

/*
 * An order method with its working hours and a status.
 */
namespace Magnet.Mobile.DTO
{
    using System.Collections.Generic;

    public class OrderMethodDTO
    {
        public OrderMethod OrderMethod { get; set; }
        public List<WorkingHourDTO> WorkingHours { get; set; }
        public OrderMethodStatus Status { get; set; }
    }
}

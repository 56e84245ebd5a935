/*
 * One future date together with the times offered on it.
 */
namespace Magnet.Mobile.DTO
{
    using System;
    using System.Collections.Generic;

    public class FutureOrderDateDTO
    {
        public DateTime Date { get; set; }
        public List<TimeSpan> Times { get; set; }
    }
}

/*
 * Describes when an order may be placed: whether ASAP is enabled and has capacity, its optional
 * ETA, and future dates with time slots.
 */
namespace Magnet.Mobile.DTO
{
    using System.Collections.Generic;

    public class CheckoutOrderDateDTO
    {
        public bool IsAsapHasCapacity { get; set; }
        public bool IsAsapEnabled { get; set; }
        public int? AsapEta { get; set; }
        public bool IsFutureOrderEnabled { get; set; }
        public List<FutureOrderDateDTO> FutureOrderDates { get; set; }
    }
}

/*
 * An order's progress: method, status, state, an optional ETA, a reject reason and the payment
 * status.
 */
namespace Magnet.Mobile.DTO
{
    public class OrderStatusDTO
    {
        public int ID { get; set; }
        public OrderMethod OrderMethod { get; set; }
        public OrderStatus Status { get; set; }
        public OrderState OrderState { get; set; }
        public int? Eta { get; set; }
        public string RejectReason { get; set; }
        public PaymentStatus PaymentStatus { get; set; }
    }
}

/*
 * Result of placing an order: its ID and method, whether it is already paid, optional payment
 * redirect details, points and a status-check flag.
 */
namespace Magnet.Mobile.DTO
{
    public class CheckoutResponse : BaseResponse
    {
        public int OrderID { get; set; }
        public OrderMethod OrderMethod { get; set; }
        public bool IsPaid { get; set; }
        public RedirectPaymentDTO RedirectPayment { get; set; }
        public decimal Points { get; set; }
        public bool OrderStatusCheck { get; set; }

        public CheckoutResponse()
        {
        }

        public CheckoutResponse(ushort errorCode, string message = null) : base(errorCode, message)
        {
        }
    }
}

/*
 * An order ID with optional payment redirect details.
 */
namespace Magnet.Mobile.DTO
{
    public class OrderPaymentResultDTO
    {
        public int OrderID { get; set; }
        public RedirectPaymentDTO RedirectPayment { get; set; }
    }
}

/*
 * Plain result of a checkout: an integer order ID and a decimal count of earned points.
 */
namespace Magnet.Mobile.DTO
{
    public class PosOrderCheckoutResponse
    {
        public int OrderID { get; set; }
        public decimal EarnedPoints { get; set; }
    }
}

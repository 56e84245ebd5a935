/*
 * Carries a checkout result, an order number and a points amount, alongside the error code and
 * message that BaseResponse takes.
 */
namespace Magnet.Mobile.DTO
{
    public class CheckOutResponse : BaseResponse
    {
        int orderID;
        decimal points;

        public int OrderID
        {
            get { return orderID; }
            set { orderID = value; }
        }

        public decimal Points
        {
            get { return points; }
            set { points = value; }
        }

        public CheckOutResponse ()
        {
        }

        /// <summary>
        /// Builds a failure reply: OrderID and Points stay 0, and the message defaults to null when
        /// omitted.
        /// </summary>
        public CheckOutResponse(ushort errorCode, string message = null) : base(errorCode, message)
        {
        }
    }
}

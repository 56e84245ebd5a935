/*
 * Result of a reorder: the restaurant, the order method, the delivery type as a second OrderMethod
 * value, and a cart token.
 */
namespace Magnet.Mobile.DTO
{
    public class ReOrderResponse : BaseResponse
    {
        public RestaurantDTO Restaurant { get; set; }
        public OrderMethod OrderMethod { get; set; }
        public OrderMethod DeliveryType { get; set; }
        public string CartToken { get; set; }

        public ReOrderResponse()
        {
        }

        public ReOrderResponse(ushort errorCode, string message = null) : base(errorCode, message)
        {
        }
    }
}

namespace Magnet.Mobile.DTO
{
    public class CartResponse : BaseResponse
    {
        /// <summary>
        /// Token naming the cart for later cart calls.
        /// </summary>
        public string CartToken { get; set; }
        public int CartItemCount { get; set; }
        /// <summary>
        /// The cart after the change; CheckoutPage takes its CouponCode.
        /// </summary>
        public CartDTO Data { get; set; }

        public CartResponse()
        {
        }

        public CartResponse(ushort errorCode, string message = null) : base(errorCode, message)
        {
        }
    }
}

/*
 * A BaseResponse form of the cart figures: items, promotion, item count and amounts, without
 * CartDTO's coupon code, service charge, used points or tip.
 */
namespace Magnet.Mobile.DTO
{
    using System.Collections.Generic;

    public class CartListResponse : BaseResponse
    {
        List<CartItemDTO> _cartItems;

        public List<CartItemDTO> CartItems
        {
            // The first read creates an empty list, so callers can add to CartItems without a null
            // check.
            get
            {
                if (_cartItems == null)
                {
                    _cartItems = new List<CartItemDTO>();
                }
                return _cartItems;
            }
            set => _cartItems = value;
        }

        public PromotionDTO Promotion { get; set; }
        public int CartItemCount { get; set; }
        public decimal SubTotal { get; set; }
        public decimal Discount { get; set; }
        public decimal CardSurcharge { get; set; }
        public decimal DeliveryFee { get; set; }
        public TaxDTO Tax { get; set; }
        public decimal Total { get; set; }

        public CartListResponse()
        {
        }

        public CartListResponse(ushort errorCode, string message = null) : base(errorCode, message)
        {
        }
    }
}

/*
 * Holds a cart's items with its money breakdown (subtotal, discount, surcharges, used points, tax,
 * tip, delivery fee, total), its promotion and its coupon code.
 */
namespace Magnet.Mobile.DTO
{
    using System.Collections.Generic;

    public class CartDTO
    {
        List<CartItemDTO> _cartItems;

        public List<CartItemDTO> CartItems
        {
            // Lazily creates the list, so reads never see null, even after null is assigned.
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
        public string CouponCode { get; set; }
        public int CartItemCount { get; set; }
        public decimal SubTotal { get; set; }
        public decimal Discount { get; set; }
        public decimal CardSurcharge { get; set; }
        public decimal ServiceCharge { get; set; }
        public decimal UsedPoints { get; set; }
        public TaxDTO Tax { get; set; }
        public decimal Tip { get; set; }
        public decimal DeliveryFee { get; set; }
        /// <summary>
        /// None of the amounts are computed here; each one is only what the code filling the object
        /// sets.
        /// </summary>
        public decimal Total { get; set; }
    }
}

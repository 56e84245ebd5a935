namespace Magnet.Mobile.DTO
{
    /// <summary>
    /// One cart line. SubTotal comes from the server and is expected to be Price times Quantity
    /// plus options, for example 2 x 4.50 = 9.00. The client never recomputes it.
    /// </summary>
    public class CartItemDTO
    {
        #region ctor

        public CartItemDTO()
        {
            
        }

        #endregion

        #region Properties

        public int ID { get; set; }
        public int ProductID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// The customer's note on the item.
        /// </summary>
        public string Note { get; set; }
        public decimal Price { get; set; }
        public int Quantity { get; set; }
        public decimal SubTotal { get; set; }
        /// <summary>
        /// The line after its discount; below SubTotal when a promotion applies.
        /// </summary>
        public decimal Total { get; set; }
        /// <summary>
        /// The main item's ID on a combo's child line; null on a main line.
        /// </summary>
        public int? ParentID { get; set; }

        #endregion
    }

#if OLDER_DTO_COPY // CartItemOptionDTO is built from Magnet.Mobile.DTO/src
    /// <summary>
    /// Pairs a product option with the chosen value when adding to the cart; both IDs come from
    /// ProductOptionDTO and ProductOptionValueDTO.
    /// </summary>
    public class CartItemOptionDTO
    {
        #region ctor

        public CartItemOptionDTO()
        {
            
        }

        #endregion

        #region Properties

        public int ProductOptionID { get; set; }
        public int OptionValueID { get; set; }

        #endregion
    }
#endif

#if OLDER_DTO_COPY // CartListResponse is built from Magnet.Mobile.DTO/src
    /// <summary>
    /// Full cart reply with totals. Every amount is computed by the server, and the client only
    /// displays them.
    /// </summary>
    public class CartListResponse : BaseResponse
    {
        #region Members

        private System.Collections.Generic.List<CartItemDTO> _cartItems;

        #endregion

        #region ctor

        public CartListResponse()
        {
        }

        public CartListResponse(ushort errorCode, string message = null)
            : base(errorCode, message)
        {
        }

        #endregion

        #region Properties

        public System.Collections.Generic.List<CartItemDTO> CartItems
        {
            get
            {
                // Never returns null, so an empty cart iterates as zero items.
                if (_cartItems == null)
                {
                    _cartItems = new System.Collections.Generic.List<CartItemDTO>();
                }
                return _cartItems;
            }
            set { _cartItems = value; }
        }

        public PromotionDTO Promotion { get; set; }
        /// <summary>
        /// Sent separately from CartItems.Count; it may count quantities rather than lines.
        /// </summary>
        public int CartItemCount { get; set; }
        public decimal SubTotal { get; set; }
        public decimal Discount { get; set; }
        public decimal CardSurcharge { get; set; }
        public decimal DeliveryFee { get; set; }
        /// <summary>
        /// Tax can be null; see TaxDTO.IsIncluded to tell whether it is already part of Total.
        /// </summary>
        public TaxDTO Tax { get; set; }
        public decimal Total { get; set; }

        #endregion
    }
#endif

#if OLDER_DTO_COPY // CartResponse is built from Magnet.Mobile.DTO/src
    /// <summary>
    /// Reply to a cart change; CartToken identifies the server-side cart in later calls.
    /// </summary>
    public class CartResponse : BaseResponse
    {
        #region ctor

        public CartResponse()
        {
            
        }

        public CartResponse(ushort errorCode, string message = null)
            : base(errorCode, message)
        {
        }

        #endregion

        #region Properties

        public string CartToken { get; set; }
        public int CartItemCount { get; set; }

        #endregion
    }
#endif

    public class PromotionDTO
    {
        #region ctor

        public PromotionDTO()
        {
            
        }

        #endregion

        #region Properties

        public int ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }

        #endregion
    }

#if OLDER_DTO_COPY // CheckoutResponse is built from Magnet.Mobile.DTO/src
    /// <summary>
    /// Checkout reply; OrderID and Points are only meaningful when ErrorCode is zero.
    /// </summary>
    public class CheckoutResponse : BaseResponse
    {
        #region ctor

        public CheckoutResponse()
        {
            
        }

        public CheckoutResponse(ushort errorCode, string message = null)
            : base(errorCode, message)
        {
        }

        #endregion

        #region Properties

        public int OrderID { get; set; }
        public decimal Points { get; set; }

        #endregion
    }
#endif

#if OLDER_DTO_COPY // ValidateDeliveryAddressResponse is built from Magnet.Mobile.DTO/src
    /// <summary>
    /// Delivery check. An address can be valid while the order is still below DeliveryMinAmount, so
    /// both flags must be checked.
    /// </summary>
    public class ValidateDeliveryAddressResponse : BaseResponse
    {
        #region ctor

        public ValidateDeliveryAddressResponse()
        {
            
        }

        public ValidateDeliveryAddressResponse(ushort errorCode, string message = null)
            : base(errorCode, message)
        {
        }

        #endregion

        #region Properties

        public bool IsValidAddress { get; set; }
        public bool IsValidMinAmount { get; set; }
        public decimal DeliveryMinAmount { get; set; }

        #endregion
    }
#endif
}

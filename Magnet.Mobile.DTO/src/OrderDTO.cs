/*
 * A placed order's detail: method, items, promotion and the money breakdown, including the paid
 * amount, the remaining balance and the earned points.
 */
namespace Magnet.Mobile.DTO
{
    using System.Collections.Generic;

    public class OrderDTO
    {
        public int ID { get; set; }
        public OrderMethod OrderMethod { get; set; }
        public List<OrderItemDTO> Items { get; set; }
        public PromotionDTO Promotion { get; set; }
        public decimal SubTotal { get; set; }
        public decimal Discount { get; set; }
        public decimal CardSurcharge { get; set; }
        public decimal UsedPoints { get; set; }
        /// <summary>
        /// Tax is a plain decimal here, unlike the TaxDTO of CartDTO with its rate and included
        /// flag.
        /// </summary>
        public decimal Tax { get; set; }
        public decimal DeliveryFee { get; set; }
        public decimal Total { get; set; }
        public decimal TotalPaid { get; set; }
        public decimal TotalBalance { get; set; }
        public decimal EarnedPoints { get; set; }
    }
}

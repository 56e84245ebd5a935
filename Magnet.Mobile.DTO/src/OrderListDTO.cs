/*
 * Summary rows for an order history: each order has its restaurant, method, total, a raw status
 * byte, creation date and a short list of items with ID, name and quantity.
 */
namespace Magnet.Mobile.DTO
{
    using System;
    using System.Collections.Generic;

    public class OrderListDTO
    {
        public int ID { get; set; }
        public int RestaurantID { get; set; }
        public string RestaurantName { get; set; }
        public OrderMethod OrderMethod { get; set; }
        /// <summary>
        /// DeliveryType reuses the OrderMethod type.
        /// </summary>
        public OrderMethod DeliveryType { get; set; }
        public List<OrderListItemDTO> Items { get; set; }
        public decimal Total { get; set; }
        public byte Status { get; set; }
        public DateTime CreationDate { get; set; }
    }

    public class OrderListItemDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public int Quantity { get; set; }
    }
}

/*
 * Describes one item to add to a cart: the product, an optional size, the quantity, a free-text
 * note and the option values chosen for it.
 */
namespace Magnet.Mobile.DTO
{
    using System.Collections.Generic;

    public class AddToCartCartItemDTO
    {
        public int? ParentIndex { get; set; }
        public int ProductID { get; set; }
        public int? ProductSizeID { get; set; }
        public int Quantity { get; set; }
        public string Note { get; set; }
        public List<AddToCartCartItemOptionDTO> Options { get; set; }
    }
}

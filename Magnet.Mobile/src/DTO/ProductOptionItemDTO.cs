/*
 * Describes one option row: its type, optional size and parent-option IDs, the option, chosen
 * value IDs and an attached button.
 */
using System.Collections.Generic;

namespace Magnet.Mobile.DTO
{
    public class ProductOptionItemDTO
    {
        public ProductOptionItemType Type { get; set; }

        /// <summary>
        /// Null when the row isn't tied to a product size.
        /// </summary>
        public int? ProductSizeID { get; set; }

        public int? ParentProductOptionID { get; set; }

        public ProductOptionDTO ProductOption { get; set; }

        public List<int> SelectedOptionValues { get; set; }

        public ProductOptionButton Button { get; set; }
    }
}

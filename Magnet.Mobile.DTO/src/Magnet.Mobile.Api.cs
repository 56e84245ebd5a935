/*
 * Plain data holder pairing a product option ID with an option value ID.
 */
namespace Magnet.Mobile.DTO
{
    public class CartItemOptionDTO
    {
        public int ProductOptionID { get; set; }
        public int OptionValueID { get; set; }
    }
}

/*
 * Pairs a product option with the option value chosen for it.
 */
namespace Magnet.Mobile.DTO
{
    public class AddToCartCartItemOptionDTO
    {
        public int ProductOptionID { get; set; }
        public int OptionValueID { get; set; }
    }
}

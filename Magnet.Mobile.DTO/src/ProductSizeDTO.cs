namespace Magnet.Mobile.DTO
{
    /// <summary>
    /// A size of a product (e.g. small, medium, large); its price replaces the product's price.
    /// </summary>
    public class ProductSizeDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public decimal Price { get; set; }
        public bool IsDefault { get; set; }
        /// <summary>
        /// Options offered only with this size.
        /// </summary>
        public System.Collections.Generic.List<ProductOptionDTO> Options { get; set; }
    }
}

/*
 * Groups one category with the products listed under it.
 */
namespace Magnet.Mobile.DTO
{
    using System.Collections.Generic;

    public class CategoryProductListDTO
    {
        public CategoryDTO Category { get; set; }
        public List<ProductDTO> ProductList { get; set; }
    }
}

/*
 * A BaseResponse that carries a list of products.
 */
namespace Magnet.Mobile.DTO
{
    using System.Collections.Generic;

    public class ProductListResponse : BaseResponse
    {
        List<ProductDTO> _productList;
        public List<ProductDTO> ProductList
        {
            // Builds an empty list on first read when none is set, so callers can iterate
            // ProductList without a null check, even after null is assigned.
            get
            {
                if (_productList == null)
                {
                    _productList = new List<ProductDTO>();
                }
                return _productList;
            }
            set => _productList = value;
        }

        public ProductListResponse()
        {
        }

        public ProductListResponse(ushort errorCode, string message = null) : base(errorCode, message)
        {
        }
    }
}

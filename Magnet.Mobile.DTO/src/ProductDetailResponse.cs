/*
 * A BaseResponse that carries one product's detail; ProductDetail is a plain property and can be
 * null.
 */
namespace Magnet.Mobile.DTO
{
    public class ProductDetailResponse : BaseResponse
    {
        public ProductDetailDTO ProductDetail { get; set; }

        public ProductDetailResponse()
        {
        }

        public ProductDetailResponse(ushort errorCode, string message = null) : base(errorCode, message)
        {
        }
    }
}

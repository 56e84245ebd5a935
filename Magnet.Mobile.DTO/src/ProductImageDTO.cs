/*
 * A thumbnail URL and a main URL for one product image.
 */
namespace Magnet.Mobile.DTO
{
    public class ProductImageDTO
    {
        public string ThumbnailUrl { get; set; }
        public string Url { get; set; }
    }
}

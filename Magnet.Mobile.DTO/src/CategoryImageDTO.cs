/*
 * Three URLs for one category image: thumbnail, standard and wide.
 */
namespace Magnet.Mobile.DTO
{
    public class CategoryImageDTO
    {
        public string ThumbnailUrl { get; set; }
        public string Url { get; set; }
        public string WideImageUrl { get; set; }
    }
}

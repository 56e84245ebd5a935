/*
 * An image URL with a width, a height and a MobileAppLinkDTO link.
 */
namespace Magnet.Mobile.DTO
{
    public class ImageWidgetDTO
    {
        public int Width { get; set; }

        public int Height { get; set; }

        public string ImageUrl { get; set; }

        public MobileAppLinkDTO Link { get; set; }
    }
}

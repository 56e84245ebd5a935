/*
 * One slider entry: an image URL and the link attached to it.
 */
namespace Magnet.Mobile.DTO
{
    public class SliderWidgetImageDTO
    {
        public string ImageUrl { get; set; }

        public MobileAppLinkDTO Link { get; set; }
    }
}

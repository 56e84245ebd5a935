/*
 * Configures an image slider by auto-start, delay and image height, and lists its slides, each one
 * with a title and a URL.
 */
namespace Magnet.Mobile
{
    using System.Collections.Generic;

    public class PromotionSliderDTO
    {
        public bool AutoStart { get; set; }
        public int AutoDelay { get; set; }
        public int ImageHeight { get; set; }
        public List<PromotionSliderImageDTO> Images { get; set; }
    }

    public class PromotionSliderImageDTO
    {
        public string Title { get; set; }
        public string Url { get; set; }
    }
}

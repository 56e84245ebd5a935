/*
 * Settings for an image slider: its size, whether it starts automatically and with what delay, and
 * an ordered list of linked images.
 */
using System.Collections.Generic;

namespace Magnet.Mobile.DTO
{
    public class SliderWidgetDTO
    {
        public int Width { get; set; }

        public int Height { get; set; }

        public bool AutoStart { get; set; }

        public int AutoDelay { get; set; }

        public List<SliderWidgetImageDTO> Images { get; set; }
    }
}

/*
 * XAML markup extension that returns an image height in device-independent units, scaled from
 * screen width at a 660:540 ratio.
 */
using Magnet.Mobile.DTO;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile.Helpers
{
    [ContentProperty(nameof(Source))]
    public class ProductImageSizeExtension : IMarkupExtension
    {
        public string Source { get; set; }

        public object ProvideValue(System.IServiceProvider serviceProvider)
        {
            // Pixel width divided by density gives width in device-independent units.
            var width = DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density;
            double v = 0;

            // Example at width 390: "Grid" gives (360/660×540)/2 ≈ 147.3, "Single" gives
            // 370/660×540 ≈ 302.7; any other Source returns 0.
            switch (Source)
            {
                case "Grid":
                    width -= 30;
                    v = ((width) / 660 * 540) / 2;
                    break;

                case "Single":
                    width -= 20;
                    v = ((width) / 660 * 540);
                    break;
            }

            return v;
        }

    }
}

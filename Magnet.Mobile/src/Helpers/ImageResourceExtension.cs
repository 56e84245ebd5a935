/*
 * XAML markup extension that loads an embedded image resource named "Magnet.Mobile.Images." plus
 * Source.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile.Helpers
{
    /// <summary>
    /// Lets Source be written as the extension's unnamed content value in XAML.
    /// </summary>
    [ContentProperty(nameof(Source))]
    public class ImageResourceExtension : IMarkupExtension
    {
        public string Source { get; set; }

        public object ProvideValue(System.IServiceProvider serviceProvider)
        {
            // A null Source gives no image instead of a bad resource name.
            if (Source == null)
            {
                return null;
            }

            var imageSource = ImageSource.FromResource("Magnet.Mobile.Images." + Source);

            return imageSource;
        }

    }
}

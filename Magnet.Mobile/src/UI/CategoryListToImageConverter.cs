/*
 * Gives a category's image source: the image at its URL when one is set, otherwise a placeholder
 * image embedded in the assembly.
 */
using System;
using System.Globalization;
using Magnet.Mobile.DTO;
using Xamarin.Forms;

namespace Magnet.Mobile.UI
{
    public class CategoryListToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var model = (CategoryImageDTO)value;
            if (model != null && !String.IsNullOrWhiteSpace(model.Url))
            {
                // new Uri throws for a string that is not an absolute URI, so the Url must be a
                // full address.
                return ImageSource.FromUri(new Uri(model.Url));
            }
            else
            {
                return ImageSource.FromResource("Magnet.Mobile.Images.ph_forkknife.png");
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

/*
 * Maps the bound IsSelected flag to one of two embedded check box images.
 */
using System;
using System.Globalization;
using System.Reflection;
using Xamarin.Forms;

namespace Magnet.Mobile.UI
{
    /// <summary>
    /// Check box image of a selectable row from its IsSelected flag.
    /// </summary>
    public class MultiOptionItemToIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed bool: null throws NullReferenceException and any other
            // type throws InvalidCastException.
            if ((bool)value)
            {
                // The cast selects the Assembly overload of FromResource, which a bare null would
                // leave ambiguous with the Type overload.
                return ImageSource.FromResource("Magnet.Mobile.Images.checkboxchecked.png", (Assembly)null);
            }

            return ImageSource.FromResource("Magnet.Mobile.Images.checkboxnull.png", (Assembly)null);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

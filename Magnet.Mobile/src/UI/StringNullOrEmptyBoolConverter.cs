using System;
using System.Globalization;
using Xamarin.Forms;

namespace Magnet.Mobile.UI
{
    /// <summary>
    /// True when the string has text, so a label shows only then.
    /// </summary>
    public class StringNullOrEmptyBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !string.IsNullOrEmpty(value as string);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

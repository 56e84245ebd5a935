using System;
using System.Globalization;
using Xamarin.Forms;

namespace Magnet.Mobile.UI
{
    /// <summary>
    /// True when the value is set; an empty list or string still counts as set.
    /// </summary>
    public class NullToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

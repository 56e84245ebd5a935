/*
 * Renders a decimal option value with an explicit sign and two decimal places, and hides a zero
 * value.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Magnet.Mobile.UI
{
    public class OptionValueSignConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            decimal val = (decimal)value;
            // Example: 1.5 gives "+1.50", 0 gives an empty string, and -2 gives "-2.00", because a
            // negative value already carries its own minus sign.
            if (val > 0.0M)
            {
                return $"+{val:0.00}";
            }
            else if (val == 0.0M)
            {
                return string.Empty;
            }
            else
            {
                return val.ToString("0.00");
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

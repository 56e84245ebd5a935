using System;
using System.Globalization;
using Xamarin.Forms;

namespace Magnet.Mobile.UI
{
    /// <summary>
    /// An option value's price is shown only when it changes the product price.
    /// </summary>
    public class OptionValuePriceVisibleConventer : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (decimal)value != decimal.Zero;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

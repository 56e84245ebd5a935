using System;
using System.Globalization;
using Magnet.Mobile.DTO;
using Xamarin.Forms;

namespace Magnet.Mobile.UI
{
    /// <summary>
    /// Order method as its short localized name; other methods give null.
    /// </summary>
    public class OrderMethodToNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return EnumHelper.OrderMethodToName((OrderMethod)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

using System;
using System.Globalization;
using Magnet.Mobile.DTO;
using Xamarin.Forms;

namespace Magnet.Mobile.UI
{
    /// <summary>
    /// Address type as its localized name (Home, Work, Campus); other values give null.
    /// </summary>
    public class AddressTypeToNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return EnumHelper.AddressTypeToString((AddressType)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

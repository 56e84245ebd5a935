using System;
using System.Globalization;
using Xamarin.Forms;

namespace Magnet.Mobile.UI
{
    /// <summary>
    /// A working hour held as DateTime ticks (OpenHour, CloseHour and the optional mid-day values)
    /// as a time in the HOUR_FORMAT pattern; a missing value gives null.
    /// </summary>
    public class WorkingHourToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            return new DateTime(System.Convert.ToInt64(value)).ToString(Lang.Get(LangKey.HOUR_FORMAT));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

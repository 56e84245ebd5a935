using System;
using System.Globalization;
using Xamarin.Forms;

namespace Magnet.Mobile.UI
{
    /// <summary>
    /// Bound to CloseHourMid: a day without a mid-day break (null) shows the single open-close range.
    /// </summary>
    public class OpeningHoursVisibleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

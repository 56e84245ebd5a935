using System;
using System.Globalization;
using Xamarin.Forms;

namespace Magnet.Mobile.UI
{
    /// <summary>
    /// Bound to CloseHourMid: a day with a mid-day break shows its two ranges.
    /// </summary>
    public class TwoOpeningHoursVisibleConverter : IValueConverter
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

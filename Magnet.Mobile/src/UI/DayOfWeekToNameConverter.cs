using System;
using System.Globalization;
using System.Threading;
using Xamarin.Forms;

namespace Magnet.Mobile.UI
{
    /// <summary>
    /// WorkingHourDTO.DayOfWeek (0 = Sunday, as System.DayOfWeek) as the day's name in the
    /// current thread culture, which the splash page sets to the app language.
    /// </summary>
    public class DayOfWeekToNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int dayOfWeek = System.Convert.ToInt32(value);
            return Thread.CurrentThread.CurrentCulture.DateTimeFormat.DayNames[dayOfWeek];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

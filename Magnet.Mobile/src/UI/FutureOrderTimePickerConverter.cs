/*
 * Formats a TimeSpan as text in the company's short time format, which comes from the session
 * service.
 */
using System;
using System.Globalization;
using Magnet.Mobile.Services;
using Xamarin.Forms;

namespace Magnet.Mobile.UI
{
    public class FutureOrderTimePickerConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            TimeSpan time = (TimeSpan)value;
            ISessionService sessionService = Container.Resolve<ISessionService>();
            // The TimeSpan is added to a fixed date only so that a DateTime format string can be
            // applied; for example, 14:30 prints as that time of day.
            return new DateTime(2000, 1, 1).Add(time).ToString(sessionService.Company.DateTimeFormat.ShortTimeFormat);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

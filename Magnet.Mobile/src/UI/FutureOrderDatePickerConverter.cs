/*
 * Turns a DateTime into a future-order date label: the localized word for today or tomorrow, or
 * else the date in the company's short date format from the session service.
 */
using System;
using System.Globalization;
using Magnet.Mobile.Services;
using Xamarin.Forms;

namespace Magnet.Mobile.UI
{
    public class FutureOrderDatePickerConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            DateTime date = (DateTime)value;
            ISessionService sessionService = Container.Resolve<ISessionService>();

            // Only the date parts are compared against the local clock, so any time of day on the
            // current date still reads as today.
            if (date.Date == DateTime.Now.Date)
            {
                return Lang.Get(LangKey.TODAY);
            }
            else if (date.Date == DateTime.Now.Date.AddDays(1))
            {
                return Lang.Get(LangKey.TOMORROW);
            }
            else
            {
                return date.ToString(sessionService.Company.DateTimeFormat.ShortDateFormat);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

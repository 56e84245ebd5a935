/*
 * Formats a decimal price with the currency of the company held by the session service.
 */
using System;
using System.Globalization;
using Magnet.Mobile.Helpers;
using Magnet.Mobile.Services;
using Xamarin.Forms;

namespace Magnet.Mobile.UI
{
    /// <summary>
    /// A price in the company's currency format.
    /// </summary>
    public class PriceToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The service is resolved on every conversion, so it always reflects the session's
            // current company.
            ISessionService sessionService = Container.Resolve<ISessionService>();
            // The unboxing cast needs a boxed decimal exactly, so a bound int or double throws
            // InvalidCastException.
            return CurrencyHelper.GetFormatted(sessionService.Company.Currency, (decimal)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

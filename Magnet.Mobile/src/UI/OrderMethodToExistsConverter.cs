/*
 * Yields true when the bound list of order-method DTOs contains the OrderMethod passed as the
 * converter parameter, and false otherwise.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Magnet.Mobile.DTO;
using Xamarin.Forms;

namespace Magnet.Mobile.UI
{
    public class OrderMethodToExistsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            List<OrderMethodDTO> orderMethods = (List<OrderMethodDTO>)value;
            OrderMethod orderMethod = (OrderMethod)parameter;

            // An empty list yields false, and duplicate entries make no difference because Any
            // stops at the first match.
            return orderMethods.Any(x => x.OrderMethod == orderMethod);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

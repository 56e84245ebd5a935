using System;
using System.Globalization;
using Magnet.Mobile.DTO;
using Xamarin.Forms;

namespace Magnet.Mobile.UI
{
    /// <summary>
    /// Shows the struck-through SubTotal of a cart row only when a discount brought its Total
    /// below it.
    /// </summary>
    public class CartItemDiscountVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var cartItem = value as CartItemDTO;
            if (cartItem == null)
            {
                return false;
            }

            return cartItem.Total < cartItem.SubTotal;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

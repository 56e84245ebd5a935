using System;
using System.Globalization;
using Xamarin.Forms;

namespace Magnet.Mobile.UI
{
    /// <summary>
    /// Opacity of a cart row's quantity badge from its ParentID: a child row of a combo has a
    /// parent and follows the parent's quantity, so its badge is hidden (0); other rows show it (1).
    /// </summary>
    public class CartItemQuantityVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? 1.0 : 0.0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

/*
 * Decides whether an address warning is visible. It returns true only when the address fails
 * IsValid or IsValidMinAmount and the page given through the binding parameter is selecting an
 * address for checkout. IsValidHours plays no part here.
 */
using System;
using System.Globalization;
using Magnet.Mobile.DTO;
using Xamarin.Forms;

namespace Magnet.Mobile.UI
{
    public class AddressVisibilityConventer : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var address = (CustomerAddressDTO)value;
            // The parameter must be a Binding, or the cast throws before the null check below. Its
            // Source is read as an AddressesPage.
            var page = ((Binding)parameter).Source as AddressesPage;
            
            if (address == null)
            {
                return false;
            }

            if ((address.IsValid && address.IsValidMinAmount) || !page.SelectForCheckout)
            {
                return false;
            }

            return true;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

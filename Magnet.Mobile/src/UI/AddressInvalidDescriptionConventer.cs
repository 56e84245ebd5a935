/*
 * Turns a customer address into an error text for display, or null when there is nothing to show.
 * When several checks fail, one message is chosen in a fixed order: hours first, then minimum
 * amount, then general validity. For example, an address that fails both the hours and the minimum
 * amount checks shows only the delivery-hours message.
 */
using System;
using System.Globalization;
using Magnet.Mobile.DTO;
using Xamarin.Forms;

namespace Magnet.Mobile.UI
{
    public class AddressInvalidDescriptionConventer : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var address = (CustomerAddressDTO)value;
            if (address == null)
            {
                return null;
            }

            if (address.IsValid && address.IsValidMinAmount && address.IsValidHours)
            {
                return null;
            }
            else if (!address.IsValidHours)
            {
                return Lang.Get(LangKey.ERROR_INVALID_DELIVERY_HOURS);
            }
            else if (!address.IsValidMinAmount)
            {
                return Lang.Get(LangKey.ERROR_INVALID_DELIVERY_MIN_AMOUNT);
            }

            // Reached only when hours and minimum amount pass but IsValid is false.
            return Lang.Get(LangKey.ERROR_INVALID_DELIVERY_ADDRESS);
        }

        /// <summary>
        /// Only one-way bindings are supported, so converting back always throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

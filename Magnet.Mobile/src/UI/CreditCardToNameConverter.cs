/*
 * Builds the card's label by passing the localized CREDIT_CARD_TYPE_WITH_LAST4_FORMAT string to
 * string.Format, with EnumHelper's text for the card type as argument 0 and Last4 as argument 1.
 */
using System;
using System.Globalization;
using Magnet.Mobile.DTO;
using Xamarin.Forms;

namespace Magnet.Mobile.UI
{
    /// <summary>
    /// Saved card as its brand and last four digits, e.g. "Visa **** 1234" through
    /// CREDIT_CARD_TYPE_WITH_LAST4_FORMAT.
    /// </summary>
    public class CreditCardToNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var creditCard = value as CustomerCreditCardDTO;
            // Null, or any value that is not a CustomerCreditCardDTO, gives null rather than an
            // error.
            if (creditCard == null)
            {
                return null;
            }

            return string.Format(Lang.Get(LangKey.CREDIT_CARD_TYPE_WITH_LAST4_FORMAT), EnumHelper.CreditCardTypeToString(creditCard.CreditCardType), creditCard.Last4);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only one-way bindings can use this converter, because writing a value back throws.
            throw new NotImplementedException();
        }
    }
}

/*
 * Formats a price for display by putting it in place of "{price}" in the currency's DisplayFormat,
 * using the currency's own separators and decimal places.
 */
using Magnet.Mobile.DTO;
using System;
using System.Globalization;

namespace Magnet.Mobile.Helpers
{
    public static class CurrencyHelper
    {
        public static string GetFormatted(CurrencyDTO currency, decimal price)
        {
            // Zero is shown as a bare "0" with no decimal places.
            if (price == decimal.Zero)
            {
                return currency.DisplayFormat.Replace("{price}", "0");
            }

            // "N" format adds group separators; e.g. tokens "," decimal, "." thousands, 2 places
            // turn 1234.5 into "1.234,50".
            var formatInfo = new NumberFormatInfo
            {
                NumberDecimalSeparator = currency.DecimalToken,
                NumberDecimalDigits = currency.DecimalPlaces,
                NumberGroupSeparator = currency.ThousandsToken
            };

            return currency.DisplayFormat.Replace("{price}", price.ToString("N", formatInfo));
        }
    }
}

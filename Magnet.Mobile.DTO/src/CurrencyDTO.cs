/*
 * A currency code and its formatting: display format, token, decimal and thousands separators, and
 * the number of decimal places.
 */
namespace Magnet.Mobile.DTO
{
    public class CurrencyDTO
    {
        public string Code { get; set; }
        public string DisplayFormat { get; set; }
        public string Token { get; set; }
        public string DecimalToken { get; set; }
        public string ThousandsToken { get; set; }
        public int DecimalPlaces { get; set; }
    }
}

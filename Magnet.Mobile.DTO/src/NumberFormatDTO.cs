/*
 * Decimal and thousands separators plus the number of decimal places.
 */
namespace Magnet.Mobile.DTO
{
    public class NumberFormatDTO
    {
        public string DecimalToken { get; set; }
        public string ThousandsToken { get; set; }
        public int DecimalPlaces { get; set; }
    }
}

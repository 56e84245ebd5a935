/*
 * Checks CurrencyHelper.GetFormatted for a currency with a comma as decimal token, a dot as
 * thousands token and a suffix template: 1234.5 becomes 1.234,50 TL, while zero prints as a bare 0
 * with no decimal places.
 */
using Magnet.Mobile.DTO;
using Magnet.Mobile.Helpers;
using Xunit;

namespace Magnet.Mobile.Tests
{
    public class PriceFormatTests
    {
        [Fact]
        public void A_price_takes_the_currency_tokens_places_and_template_and_zero_is_bare()
        {
            var lira = new CurrencyDTO { DisplayFormat = "{price} TL", DecimalToken = ",", ThousandsToken = ".", DecimalPlaces = 2 };

            Assert.Equal("1.234,50 TL", CurrencyHelper.GetFormatted(lira, 1234.5m));
            Assert.Equal("0 TL", CurrencyHelper.GetFormatted(lira, 0m));
        }
    }
}

/*
 * Theme settings for the mobile app: an IsLight flag, colour strings for header, main action,
 * primary and secondary areas and prices, a product list layout and custom style text.
 */
namespace Magnet.Mobile
{
    using Magnet.Mobile.DTO;

    public class MobileAppThemeDTO
    {
        public bool IsLight { get; set; }
        public string HeaderBackgroundColor { get; set; }
        public string HeaderTextColor { get; set; }
        public string MainActionBackgroundColor { get; set; }
        public string MainActionTextColor { get; set; }
        public string PrimaryBackgroundColor { get; set; }
        public string PrimaryTextColor { get; set; }
        public string SecondaryBackgroundColor { get; set; }
        public string SecondaryTextColor { get; set; }
        public string PriceTextColor { get; set; }
        public ProductListType ProductListType { get; set; }
        public string CustomStyle { get; set; }
    }
}

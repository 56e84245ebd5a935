/*
 * Gathers a company's settings in one object: locale and formatting (country, language, currency,
 * number and date formats, unit system), the app theme and home page content, restaurants,
 * announcements, policies, loyalty and point flags, checkout rules and order methods.
 */
namespace Magnet.Mobile.DTO
{
    using System.Collections.Generic;

    public class CompanyDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public CountryDTO Country { get; set; }
        public LanguageDTO Language { get; set; }
        public CurrencyDTO Currency { get; set; }
        public NumberFormatDTO NumberFormat { get; set; }
        public DateTimeFormatDTO DateTimeFormat { get; set; }
        public UnitSystem UnitSystem { get; set; }
        public MobileAppThemeDTO Theme { get; set; }
        public List<WidgetDTO> HomePageWidgets { get; set; }
        public PromotionSliderDTO PromotionSlider { get; set; }
        /// <summary>
        /// Generic key and value settings; the keys are plain ints, so their meaning rests with the
        /// code that reads them.
        /// </summary>
        public List<CompanyConfigurationDTO> Configurations { get; set; }
        public List<RestaurantDTO> Restaurants { get; set; }
        public DeliveryAreaType DeliveryAreaType { get; set; }
        public List<AnnouncementDTO> Announcements { get; set; }
        public bool IsLoyaltyEnabled { get; set; }
        public string AndroidGcmProjectID { get; set; }
        /// <summary>
        /// Holds policy type values only; titles and bodies are in PolicyDTO, whose PolicyType is a
        /// byte.
        /// </summary>
        public List<PolicyType> Policies { get; set; }
        public CheckoutRegistrationType CheckoutRegistrationType { get; set; }
        public bool AllowOrderItemNote { get; set; }
        public List<OrderMethod> OrderMethods { get; set; }
        public bool PointEnabled { get; set; }
    }
}

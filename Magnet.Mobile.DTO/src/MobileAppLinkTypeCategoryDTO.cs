/*
 * Category link payload: the category ID and its name.
 */
namespace Magnet.Mobile.DTO
{
    public class MobileAppLinkTypeCategoryDTO
    {
        public int ID { get; set; }

        public string Name { get; set; }
    }
}

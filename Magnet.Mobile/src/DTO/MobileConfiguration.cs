/*
 * Keys of mobile settings as ints from 3000 upward, the same type as CompanyConfigurationDTO.Key.
 */
namespace Magnet.Mobile.DTO
{
    public enum MobileConfiguration : int
    {
        TrackerID = 3000,
        BrowseCategory = 3100,
        CategoryStyle = 3101,
        ShowCategoryImage = 3102,
        ShowProductListImage = 3200,
        ShowProductListDescription = 3201
    }
}

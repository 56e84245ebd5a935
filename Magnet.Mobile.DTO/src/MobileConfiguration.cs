/*
 * Configuration keys numbered in blocks by area: 3000 for tracking, 3100 for categories, 3200 for
 * product lists and 3400 for tables.
 */
namespace Magnet.Mobile.DTO
{
    public enum MobileConfiguration
    {
        TrackerID = 3000,

        BrowseCategory = 3100,

        CategoryStyle = 3101,

        ShowCategoryImage = 3102,

        ShowProductListImage = 3200,

        ShowProductListDescription = 3201,

        ShowProductsAsGrid = 3202,

        SelectTableManually = 3400
    }
}

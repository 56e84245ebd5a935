/*
 * Byte-backed layouts for showing products: list, grid or single.
 */
namespace Magnet.Mobile.DTO
{
    public enum ProductListType : byte
    {
        ListType = 1,

        GridType = 2,

        SingleType = 3
    }
}

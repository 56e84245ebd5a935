/*
 * Lists three kinds of product option, numbered implicitly from zero.
 */
namespace Magnet.Mobile.DTO
{
    public enum ProductOptionItemType
    {
        ProductSizeOption,
        ProductOption,
        ChildProductOption
    }
}

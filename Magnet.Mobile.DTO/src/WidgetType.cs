/*
 * Widget kinds, each with a matching payload property on WidgetDTO.
 */
namespace Magnet.Mobile.DTO
{
    public enum WidgetType
    {
        Slider = 1,
        Image = 2
    }
}

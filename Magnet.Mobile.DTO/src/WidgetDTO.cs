/*
 * A widget with an ID, a WidgetType and one payload property for each widget type.
 */
namespace Magnet.Mobile.DTO
{
    public class WidgetDTO
    {
        public int ID { get; set; }

        public WidgetType WidgetType { get; set; }

        public SliderWidgetDTO SliderWidget { get; set; }

        public ImageWidgetDTO ImageWidget { get; set; }
    }
}

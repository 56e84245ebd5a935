// Stand-in for Xamarin.Forms.PancakeView: a ContentView that the real library draws with rounded
// corners, a border and a shadow; here those settings are kept for whoever draws it.
namespace Xamarin.Forms.PancakeView
{
    public class PancakeView : ContentView
    {
        public CornerRadius CornerRadius { get; set; }
        public Color BorderColor { get; set; } = Color.Default;
        public float BorderThickness { get; set; }
        public bool HasShadow { get; set; }
        public DropShadow Shadow { get; set; }
    }

    public class DropShadow
    {
        public Color Color { get; set; }
        public Point Offset { get; set; }
    }
}

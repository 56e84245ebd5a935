/*
 * Parses a hex color given without its leading '#', e.g. "FF0000" gives red.
 */
using Android.Graphics;

namespace Magnet.Mobile.Droid
{
	public class ColorHelper
	{
		public static Color ConvertToColor(string color)
		{
			return Color.ParseColor($"#{color}");
		}
	}
}

/*
 * Turns a hex color string without a leading hash into an Android Color.
 */
using Android.Graphics;

namespace Magnet.Mobile.Droid
{
    public class ColorHelper
	{
		public static Color ConvertToColor(string color)
		{
			return Color.ParseColor(string.Format("#{0}", color));
		}
	}
}

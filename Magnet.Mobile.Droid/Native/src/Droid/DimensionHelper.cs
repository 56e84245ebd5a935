/*
 * Static conversions between sp, dp and pixels that use the application's current display metrics,
 * plus the device width in both units.
 */
using Android.Util;
using Android.App;
using System;

namespace Magnet.Mobile.Droid
{
    public class DimensionHelper
    {
        public static int SpToPixel(float value) {
            return Convert.ToInt32(
                TypedValue.ApplyDimension(
                    ComplexUnitType.Sp,
                    value,
                    Application.Context.Resources.DisplayMetrics)
            );
        }

        public static float PixelToSp(int value) {
            return value / Application.Context.Resources.DisplayMetrics.ScaledDensity;
        }

        /// <summary>
        /// Rounds to the nearest pixel; at density 2.0, 10 dp gives 20 px.
        /// </summary>
        public static int DpToPixel(float value) {
            return Convert.ToInt32(
                TypedValue.ApplyDimension(
                    ComplexUnitType.Dip,
                    value,
                    Application.Context.Resources.DisplayMetrics)
            );
        }
        
        public static float PixelToDp(int value) {
            // Subtracts half a pixel, then truncates. At density 2.0, 45 px gives 44.5 / 2 =
            // 22.25, which is returned as 22.
            return ((int)((value - 0.5f) / Application.Context.Resources.DisplayMetrics.Density));
        }

        public static float GetDeviceWidthDp() {
            // Uses float division; for example, 1080 px at density 2.625 gives about 411.4 dp.
            return Application.Context.Resources.DisplayMetrics.WidthPixels / Application.Context.Resources.DisplayMetrics.Density;
        }

        public static float GetDeviceWidthPixel() {
            return Application.Context.Resources.DisplayMetrics.WidthPixels;
        }
    }
}

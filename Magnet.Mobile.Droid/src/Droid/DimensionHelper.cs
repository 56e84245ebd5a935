/*
 * Converts between sp, dp and pixels using the application context's display metrics, so results
 * follow the current screen density and font scale.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Widget;

namespace Magnet.Mobile.Droid
{
	public class DimensionHelper
	{		
	   public static int SpToPixel(float value)
	   {
		   return Convert.ToInt32(global::Android.Util.TypedValue.ApplyDimension(global::Android.Util.ComplexUnitType.Sp,value,global::Android.App.Application.Context.Resources.DisplayMetrics));
	   }

	   /// <summary>
	   /// Divides by ScaledDensity, which includes the user's font size setting, so the result is
	   /// in sp, not dp.
	   /// </summary>
	   public static float PixelToSp(int value)
	   {
		   return value / global::Android.App.Application.Context.Resources.DisplayMetrics.ScaledDensity;
	   }

	   /// <summary>
	   /// Rounds to the nearest whole pixel; at density 2.0, 44 dp gives 88 px, and at 1.5 it gives
	   /// 66 px.
	   /// </summary>
	   public static int DpToPixel(float value)
	   {
		   return Convert.ToInt32(global::Android.Util.TypedValue.ApplyDimension(global::Android.Util.ComplexUnitType.Dip,value,global::Android.App.Application.Context.Resources.DisplayMetrics));
	   }

	   public static float PixelToDp(int value)
	   {
		   return (int) ((value - 0.5f) / global::Android.App.Application.Context.Resources.DisplayMetrics.Density);
	   }

	   public static float GetDeviceWidthDp()
	   { 
		   // Screen width in dp; e.g. 1080 px at density 3.0 gives 360 dp.
		   return  global::Android.App.Application.Context.Resources.DisplayMetrics.WidthPixels / global::Android.App.Application.Context.Resources.DisplayMetrics.Density;
	   }

	   public static float GetDeviceWidthPixel()
	   {
		   return  global::Android.App.Application.Context.Resources.DisplayMetrics.WidthPixels;
	   }
	}
}

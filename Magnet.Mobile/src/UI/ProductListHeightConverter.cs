/*
 * Computes a product row height from a per-platform base value. It adds a fixed 36 for an image or
 * short description, and another 36 for ingredient information.
 */
using System;
using System.Globalization;
using Magnet.Mobile.DTO;
using Xamarin.Forms;

namespace Magnet.Mobile.UI
{
	public class ProductListHeightConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			ProductDTO product = (ProductDTO)value;

			if (product == null) return null;

			double totalHeight;
			if (Device.RuntimePlatform == Device.iOS)
			{
				totalHeight = 68;
			}
			else
			{
				totalHeight = 78;
			}

			if (product.Image != null || !string.IsNullOrEmpty(product.ShortDescription))
			{
				totalHeight = totalHeight + 36;
			}

			// A null IngredientInfo makes the comparison false. On Android with both extras, the
			// height is 78 + 36 + 36 = 150.
			if (product.IngredientInfo?.Count > 0)
			{
				totalHeight = totalHeight + 36;
			}
			return totalHeight;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}

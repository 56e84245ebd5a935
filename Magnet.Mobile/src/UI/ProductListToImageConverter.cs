/*
 * Chooses a product list image: the thumbnail URL when an image DTO is bound, or else an embedded
 * placeholder resource.
 */
using System;
using System.Globalization;
using System.Reflection;
using Magnet.Mobile.DTO;
using Xamarin.Forms;

namespace Magnet.Mobile.UI
{
	public class ProductListToImageConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			ProductImageDTO productImage = (ProductImageDTO)value;
			if (productImage != null)
			{
				// ThumbnailUrl must be an absolute URI for the Uri constructor to accept it.
				return ImageSource.FromUri(new Uri(productImage.ThumbnailUrl));
			}
			else
			{
				return ImageSource.FromResource("Magnet.Mobile.Images.ph_forkknife.png", (Assembly)null);
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}

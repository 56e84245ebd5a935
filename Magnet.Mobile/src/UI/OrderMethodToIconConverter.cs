/*
 * Maps an OrderMethod value to an image from an embedded resource, and returns null for any value
 * outside the four methods the switch handles.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Magnet.Mobile.DTO;
using System.Reflection;

namespace Magnet.Mobile.UI
{
    public class OrderMethodToIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            OrderMethod orderMethod = (OrderMethod)value;

			switch (orderMethod)
			{
				case OrderMethod.Delivery:
                    // The explicit (Assembly)null cast selects the FromResource overload that
                    // takes an assembly argument. Each resource string must match an embedded
                    // resource name exactly.
                    return ImageSource.FromResource("Magnet.Mobile.Images.icsmalladreseteslim.png", (Assembly)null);
				case OrderMethod.Pickup:
                    return ImageSource.FromResource("Magnet.Mobile.Images.icsmallgelal.png", (Assembly)null);
				case OrderMethod.EatIn:
                    return ImageSource.FromResource("Magnet.Mobile.Images.EatIn.png", (Assembly)null);
				case OrderMethod.TableOrder:
					return ImageSource.FromResource("Magnet.Mobile.Images.icsmallmasaya.png", (Assembly)null);
				default:
					break;
			}

            // Unhandled methods fall through the switch to this point, so the binding receives
            // null.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

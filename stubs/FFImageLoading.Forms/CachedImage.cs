// Stand-in for FFImageLoading.Forms' CachedImage: an Image (Source, Aspect) that the real library
// loads through its download cache; here the source is shown as Forms shows any image.
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
    }
}

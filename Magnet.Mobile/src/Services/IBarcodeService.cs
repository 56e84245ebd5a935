/*
 * Declares a service that turns text into a stream, taking a width and a height.
 */
using System.IO;
namespace Magnet.Mobile.Services
{
    public interface IBarcodeService
    {
        /// <summary>
        /// Width and height are each 600 when the caller omits them.
        /// </summary>
        Stream ConvertImageStream(string text, int width = 600, int height = 600);
    }
}

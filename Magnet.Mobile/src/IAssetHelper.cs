/*
 * Reads a file at the given path and returns its text.
 */
namespace Magnet.Mobile
{
    public interface IAssetHelper
    {
        string ReadStringFile(string filePath);
    }
}

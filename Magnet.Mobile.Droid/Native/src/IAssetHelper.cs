namespace Magnet.Mobile
{
    /// <summary>
    /// Custom interface for classes that reads files embedded in the assets
    /// and resources directories of the application.
    /// </summary>
	public interface IAssetHelper
	{
        /// <summary>
        /// Reads the entire stream as a string.
        /// </summary>
        /// <returns>The string file.</returns>
        string ReadStringFile(string filePath);
    }
}

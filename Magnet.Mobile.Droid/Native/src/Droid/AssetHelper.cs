/*
 * Reads a named file from the Android application's assets and returns its whole content as one
 * string.
 */
using System.IO;
using Android.App;

namespace Magnet.Mobile.Droid
{
    public class AssetHelper : IAssetHelper
    {
        public string ReadStringFile(string fileName)
        {
            using (StreamReader streamReader = new StreamReader(Application.Context.Assets.Open(fileName)))
            {
                return streamReader.ReadToEnd();
            }
        }
    }
}

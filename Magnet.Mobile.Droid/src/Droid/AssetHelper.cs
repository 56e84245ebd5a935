/*
 * Reads a whole text file bundled in the app's Android assets and returns it as one string.
 */
using System.IO;
using Magnet.Mobile.Droid;

namespace Magnet.Mobile.Droid
{
	public class AssetHelper : IAssetHelper
	{
		public string ReadStringFile (string fileName)
		{
			using (StreamReader reader = new StreamReader (global::Android.App.Application.Context.Assets.Open (fileName))) {
				return reader.ReadToEnd ();
			}
		}
	}
}

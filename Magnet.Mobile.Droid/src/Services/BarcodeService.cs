/*
 * Renders text as a QR code bitmap, 600 by 600 pixels unless told otherwise and with no quiet-zone
 * margin, and returns it as PNG data in a memory stream that the caller must dispose.
 */
using System.IO;
using Magnet.Mobile.Services;
using ZXing.Common;
using Android.Graphics;
using ZXing.Mobile;

namespace Magnet.Mobile.Services
{
	public class BarcodeService : IBarcodeService
	{
		public Stream ConvertImageStream (string text, int width = 600, int height = 600)
		{
			var writer = new BarcodeWriter();
			writer.Format = ZXing.BarcodeFormat.QR_CODE;

			writer.Options = new EncodingOptions() 
			{ 
				Width = width, 
				Height = height,
				Margin = 0
			};

			writer.Renderer = new BitmapRenderer ();
			Bitmap bitmap = writer.Write (text);

			var stream = new MemoryStream ();
			bitmap.Compress (Bitmap.CompressFormat.Png, 100, stream);
			// Rewinds after writing, so the caller reads the PNG from its first byte.
			stream.Position = 0;

			return stream;
		}
	}
}

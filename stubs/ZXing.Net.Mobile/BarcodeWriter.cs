// Stand-in for ZXing.Net.Mobile's Android BarcodeWriter and BitmapRenderer: ZXing.Net encodes the barcode and the
// renderer draws its modules black on white into an Android Bitmap.
using Android.Graphics;
using ZXing.Common;
using ZXing.Rendering;

namespace ZXing.Mobile
{
    public class BarcodeWriter : BarcodeWriter<Bitmap>
    {
        /// <summary>Draws to an Android bitmap unless a renderer is set.</summary>
        public BarcodeWriter() { Renderer = new BitmapRenderer(); }
    }

    public class BitmapRenderer : IBarcodeRenderer<Bitmap>
    {
        const int Black = unchecked((int)0xFF000000), White = unchecked((int)0xFFFFFFFF);

        public Bitmap Render(BitMatrix matrix, BarcodeFormat format, string content) => Render(matrix, format, content, null);

        public Bitmap Render(BitMatrix matrix, BarcodeFormat format, string content, EncodingOptions options)
        {
            var pixels = new int[matrix.Width * matrix.Height];
            for (int y = 0; y < matrix.Height; y++)
                for (int x = 0; x < matrix.Width; x++)
                    pixels[y * matrix.Width + x] = matrix[x, y] ? Black : White;
            var bitmap = Bitmap.CreateBitmap(matrix.Width, matrix.Height, Bitmap.Config.Argb8888);
            bitmap.SetPixels(pixels, 0, matrix.Width, 0, 0, matrix.Width, matrix.Height);
            return bitmap;
        }
    }
}

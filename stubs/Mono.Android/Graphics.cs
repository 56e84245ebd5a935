// Stand-in for Mono.Android's Android.Graphics and Android.Graphics.Drawables namespaces: the members the app
// calls. Bitmap keeps its pixels; Compress hands the PNG coding to ImageSharp.
using System.IO;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int argb) { A = (byte)(argb >> 24); R = (byte)(argb >> 16); G = (byte)(argb >> 8); B = (byte)argb; }

        public byte A { get; }
        public byte R { get; }
        public byte G { get; }
        public byte B { get; }

        public static Color Red => new Color(unchecked((int)0xFFFF0000));
        public static Color White => new Color(unchecked((int)0xFFFFFFFF));

        public int ToArgb() => A << 24 | R << 16 | G << 8 | B;

        /// <summary>Takes #RRGGBB or #AARRGGBB.</summary>
        public static Color ParseColor(string colorString)
        {
            if (colorString != null && colorString.StartsWith("#") && (colorString.Length == 7 || colorString.Length == 9)
                && uint.TryParse(colorString.Substring(1), System.Globalization.NumberStyles.HexNumber, null, out var value))
                return new Color(unchecked((int)(colorString.Length == 7 ? value | 0xFF000000 : value)));
            throw new Java.Lang.IllegalArgumentException("Unknown color");
        }
    }

    public class Typeface : Java.Lang.Object
    {
        public static Typeface CreateFromAsset(Content.Res.AssetManager mgr, string path)
        {
            using (mgr.Open(path)) { }
            return new Typeface();
        }
    }

    public sealed class Bitmap : Java.Lang.Object
    {
        readonly int[] _pixels;

        Bitmap(int width, int height) { Width = width; Height = height; _pixels = new int[width * height]; }

        public int Width { get; }
        public int Height { get; }

        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(width, height);

        public void SetPixels(int[] pixels, int offset, int stride, int x, int y, int width, int height)
        {
            for (int row = 0; row < height; row++)
                System.Array.Copy(pixels, offset + row * stride, _pixels, (y + row) * Width + x, width);
        }

        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            using var image = new Image<Rgba32>(Width, Height);
            for (int i = 0; i < _pixels.Length; i++)
            {
                var c = new Color(_pixels[i]);
                image[i % Width, i / Width] = new Rgba32(c.R, c.G, c.B, c.A);
            }
            image.SaveAsPng(stream);
            return true;
        }

        public sealed class Config : Java.Lang.Object
        {
            public static Config Argb8888 { get; } = new Config();
        }

        public sealed class CompressFormat : Java.Lang.Object
        {
            public static CompressFormat Png { get; } = new CompressFormat();
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        public static Drawable CreateFromStream(Stream stream, string srcName) => stream == null ? null : new Drawable();
    }

    public class GradientDrawable : Drawable
    {
        public void SetColor(int argb) { }
        public void SetShape(ShapeType shape) { }
        public void SetStroke(int width, Color color) { }
    }

    public enum ShapeType { Oval = 1 }
}

// Stand-in for Mono.Android's Android.Graphics and Android.Graphics.Drawables namespaces: the members the app
// calls. Bitmap keeps its pixels; Compress and BitmapFactory hand the image coding to ImageSharp. A drawable tells
// what it shows (its resource's name, a bitmap's size) as its text, for the device to print.
using System.IO;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int argb) { A = (byte)(argb >> 24); R = (byte)(argb >> 16); G = (byte)(argb >> 8); B = (byte)argb; }

        public Color(int r, int g, int b) : this(unchecked((int)0xFF000000) | r << 16 | g << 8 | b) { }

        public byte A { get; }
        public byte R { get; }
        public byte G { get; }
        public byte B { get; }

        public static Color Red => new Color(unchecked((int)0xFFFF0000));
        public static Color White => new Color(unchecked((int)0xFFFFFFFF));
        public static Color Black => new Color(unchecked((int)0xFF000000));
        public static Color Gray => new Color(unchecked((int)0xFF888888));

        public int ToArgb() => A << 24 | R << 16 | G << 8 | B;

        public static implicit operator int(Color color) => color.ToArgb();

        /// <summary>Takes #RRGGBB or #AARRGGBB.</summary>
        public static Color ParseColor(string colorString)
        {
            // Only #RRGGBB and #AARRGGBB are taken in this stub, unlike Android, which also
            // accepts color names such as red or gray.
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

        /// <summary>
        /// Format and quality are ignored in this stub, which always writes PNG, unlike Android,
        /// which encodes JPEG or WEBP when the format asks for it.
        /// </summary>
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

        public override string ToString() => $"bitmap {Width}x{Height}";

        public sealed class Config : Java.Lang.Object
        {
            public static Config Argb8888 { get; } = new Config();
        }

        public sealed class CompressFormat : Java.Lang.Object
        {
            public static CompressFormat Png { get; } = new CompressFormat();
        }
    }

    public static class BitmapFactory
    {
        /// <summary>The image's pixels, or null when the bytes are no image.</summary>
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            try
            {
                using var image = Image.Load<Rgba32>(new System.ReadOnlySpan<byte>(data, offset, length));
                var bitmap = Bitmap.CreateBitmap(image.Width, image.Height, Bitmap.Config.Argb8888);
                var pixels = new int[image.Width * image.Height];
                for (int i = 0; i < pixels.Length; i++)
                {
                    var p = image[i % image.Width, i / image.Width];
                    pixels[i] = p.A << 24 | p.R << 16 | p.G << 8 | p.B;
                }
                bitmap.SetPixels(pixels, 0, image.Width, 0, 0, image.Width, image.Height);
                return bitmap;
            }
            catch (ImageFormatException)
            {
                return null;
            }
        }
    }

    public class Rect : Java.Lang.Object
    {
        public int Right { get; set; }
        public int Bottom { get; set; }
    }

    public class Paint : Java.Lang.Object { }

    public static class PorterDuff
    {
        public enum Mode { SrcAtop = 9 }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        readonly string _shows;

        public Drawable() { }

        internal Drawable(string shows) { _shows = shows; }

        public static Drawable CreateFromStream(Stream stream, string srcName) => stream == null ? null : new Drawable();

        /// <summary>
        /// Does nothing in this stub, unlike Android, which tints the drawable with the color.
        /// </summary>
        public void SetColorFilter(Color color, PorterDuff.Mode mode) { }

        public override string ToString() => _shows;
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) { }
    }

    public class GradientDrawable : Drawable
    {
        public void SetColor(int argb) { }
        public void SetShape(ShapeType shape) { }
        public void SetStroke(int width, Color color) { }
        public void SetCornerRadius(float radius) { }
    }

    public enum ShapeType { Rectangle = 0, Oval = 1 }
}

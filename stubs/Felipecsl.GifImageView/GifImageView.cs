// Stand-in for Felipecsl's GifImageView (Felipecsl.GifImageViewLibrary): an image view that plays a GIF given as
// bytes. Nothing is drawn: it keeps the GIF and whether it plays, which the device prints as its image.
using Android.Content;
using Android.Graphics.Drawables;
using Android.Widget;

namespace Felipecsl.GifImageViewLibrary
{
    public class GifImageView : ImageView
    {
        public GifImageView(Context context) : base(context) { }

        public void SetBytes(byte[] bytes) => SetImageDrawable(new Gif(bytes.Length));

        public void StartAnimation() => (Drawable as Gif)?.Play(true);

        public void StopAnimation() => (Drawable as Gif)?.Play(false);

        class Gif : Drawable
        {
            readonly int _length;
            bool _playing;

            public Gif(int length) { _length = length; }

            public void Play(bool playing) => _playing = playing;

            public override string ToString() => $"gif {_length} bytes" + (_playing ? ", playing" : "");
        }
    }
}

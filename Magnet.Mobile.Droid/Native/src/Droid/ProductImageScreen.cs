/*
 * Shows a product image on a white window with no title bar. The image arrives as encoded bytes in
 * the productImageData extra and is decoded in OnCreate. ViewDidLoad then finds the image view and
 * puts the bitmap into it.
 */
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Magnet.Mobile.Droid
{
    [Activity]
    public class ProductImageScreen : Activity
    {
        private Bitmap _productImage;
        private ImageView _productImageView;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The starting Intent must carry this extra, because its Length is read on the next
            // line.
            var imageBytes = Intent.GetByteArrayExtra("productImageData");
            _productImage = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);

            // Android requires window features to be requested before SetContentView, which is why
            // this comes first.
            RequestWindowFeature(WindowFeatures.NoTitle);
            Window.SetBackgroundDrawable(new ColorDrawable(new Color(255, 255, 255)));
            SetContentView(Resource.Layout.product_image_screen);
            ViewDidLoad();
        }

        public void ViewDidLoad()
        {
            Title = Lang.Get(LangKey.MENU);
            InitializeScreen();
            InitializeViewControls();
            // This must follow InitializeViewControls, which is where _productImageView is
            // assigned.
            _productImageView.SetImageBitmap(_productImage); 
        }

        private void InitializeScreen()
        {

        }

        private void InitializeViewControls()
        {
            _productImageView = FindViewById<ImageView>(Resource.Id.ProductImageScreenProductImageView);
        }
    }
}

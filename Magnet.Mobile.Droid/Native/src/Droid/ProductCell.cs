/*
 * Wraps one inflated product row and fills its title, subtitle, price and image through setters,
 * adjusting the layout when parts are absent. A setter that hides a view first saves that view's
 * original layout parameters, once. A later setter that shows the view puts them back, so a
 * recycled row can switch between products with and without a subtitle or image. Images appear
 * only when the company service allows product list images.
 */
using Android.App;
using Android.Views;
using Android.Widget;

using Magnet.Mobile.Services;

namespace Magnet.Mobile.Droid
{
    public class ProductCell
    {
        private bool _hasImage;
        private TextView _titleTextView;
        private TextView _subTitleTextView;
        private TextView _priceTextView;
        private WebImageView _productWebImageView;
        private ViewGroup.LayoutParams _titleLayoutParams;
        private ViewGroup.LayoutParams _imageLayoutParams;

        private CompanyService _companyService;

		public ProductCell(View view)
        {
            View = view;

            // The company service is resolved once per cell and is read only by the HasImage
            // setter.
            _companyService = Container.Resolve<CompanyService>();

			_titleTextView						= View.FindViewById<TextView>(((Activity)view.Context).GetId("ProductCellTitleTextView"));
			_subTitleTextView					= View.FindViewById<TextView>(((Activity)view.Context).GetId("ProductCellSubtitleTextView"));
			_priceTextView						= View.FindViewById<TextView>(((Activity)view.Context).GetId("ProductCellPriceTextView"));
            _productWebImageView                = View.FindViewById<WebImageView>(((Activity)view.Context).GetId("ProductCellProductWebImageView"));
        }
		
		public View View { get; set; }

        public string Title 
		{ 
			set { _titleTextView.Text = value; } 
		}

        public string Subtitle 
		{ 
			set
			{
				// An empty or null subtitle hides the subtitle view and lets the title fill the
				// whole row; a later non-empty value shows it again and restores the title layout.
				if (!string.IsNullOrEmpty (value)) {
					_subTitleTextView.Text						= value;
					_subTitleTextView.Visibility				= ViewStates.Visible;
					if (_titleLayoutParams != null)
						_titleTextView.LayoutParameters			= _titleLayoutParams;
				}
				else {
					// The ?? keeps the first saved params. Without it, a second empty subtitle
					// would save the MatchParent params set below instead of the original ones.
					_titleLayoutParams							= _titleLayoutParams ?? _titleTextView.LayoutParameters;
					_subTitleTextView.Visibility				= ViewStates.Gone;
					var lp										= new LinearLayout.LayoutParams (LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
					_titleTextView.LayoutParameters				= lp;
				}
			}
		}
		
		public decimal Price 
		{ 
			// The decimal is argument 0 of the localized PriceFormat string, so the text layout
			// comes from the language resources.
			set { _priceTextView.Text = string.Format(Lang.Get(LangKey.PriceFormat), value); } 
		}

        public bool HasImage
        { 
			get { return _hasImage; }
			set
			{
                // A true value is overridden when the company disables product list images: the
                // hidden branch runs and HasImage then reads false.
                if (value == true && _companyService.ShowProductListImage)
				{
					_hasImage = true;
					if (_imageLayoutParams != null)
						_productWebImageView.LayoutParameters = _imageLayoutParams;
					_productWebImageView.Visibility = ViewStates.Visible;
				}
				else
				{
                    _hasImage = false;
                    // As with the title, ?? keeps the original image params across repeated hides,
                    // so showing the image restores its real size instead of 55 by 45.
                    _imageLayoutParams = _imageLayoutParams ?? _productWebImageView.LayoutParameters;
                    var lpr = new RelativeLayout.LayoutParams(55, 45);
                    lpr.SetMargins(0, 0, 0, 0);
                    _productWebImageView.LayoutParameters = lpr;
					_productWebImageView.Visibility = ViewStates.Gone;
				}
			}
		}

        public void DownloadImage(string url)
        {
            _productWebImageView.DownloadImage(url);
        }
    }
}

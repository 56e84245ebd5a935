/*
 * Wraps one inflated category row, finds its image and title children by resource name through the
 * owning Activity, and fills them through setters. Setting HasImage to false shrinks the image to
 * a fixed 55 by 45 layout with zero margins and hides it. Setting it to true only records the
 * flag.
 */
using Android.App;
using Android.Views;
using Android.Widget;

namespace Magnet.Mobile.Droid
{
    public class CategoryCell
    {
        private bool _hasImage;
        private WebImageView _categoryWebImageView;
        private TextView _titleTextView;
        
		public CategoryCell(View view)
		{
			View							= view;
			// The view's Context is cast to Activity, so the row must be inflated from an Activity
			// context.
			_categoryWebImageView			= View.FindViewById<WebImageView>(((Activity)view.Context).GetId("CategoryCellCategoryWebImageView"));
			_titleTextView					= View.FindViewById<TextView>(((Activity)view.Context).GetId("CategoryCellTitleTextView"));
		}
		
		public View View { get; set; }
		
        public string Title 
		{ 
			set { _titleTextView.Text = value; } 
		}

        public bool HasImage
        { 
			get { return _hasImage; }
			set
			{
				if (value == true)
				{
					_hasImage = true;
				}
				else
				{
                    _hasImage = false;
                    var lpr = new RelativeLayout.LayoutParams(55, 45);
                    lpr.SetMargins(0, 0, 0, 0);
                    _categoryWebImageView.LayoutParameters = lpr;
					_categoryWebImageView.Visibility = ViewStates.Gone;
				}
			}
		}

        public void DownloadImage(string url)
        {
            _categoryWebImageView.DownloadImage(url);
        }
    }
}

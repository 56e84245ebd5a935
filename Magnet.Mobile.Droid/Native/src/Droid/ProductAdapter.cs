/*
 * Shows products in a RecyclerView, either as list cells or as grid cells, depending on the list
 * type given to the adapter's constructor. OnCreateViewHolder and OnBindViewHolder make the same
 * List-or-other split, so each holder is bound as the kind of cell it was built as.
 * ProductListCell shows a name, an optional short description, a price in the session company's
 * currency and an optional thumbnail. It saves the inflated layout parameters so that hidden parts
 * can be restored when a cell is recycled. Clicks from either kind of cell reach ItemClick as the
 * adapter position, which is also the index in _items.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;
using Android.Content;
using Magnet.Mobile.Helpers;

namespace Magnet.Mobile.Droid
{
    public class ProductListCell : RecyclerView.ViewHolder
    {
        /// <summary>
        /// True only when the product had an image and the company shows list images.
        /// </summary>
        private bool _hasImage;
        private TextView _titleTextView;
        private TextView _subTitleTextView;
        private TextView _priceTextView;
        private WebImageView _productWebImageView;
        /// <summary>
        /// Saved before Subtitle can replace the title's layout, so an empty subtitle never changes
        /// these saved parameters.
        /// </summary>
        private ViewGroup.LayoutParams _titleLayoutParams;
        private ViewGroup.LayoutParams _imageLayoutParams;
        /// <summary>
        /// Resolved once per cell. Its ShowProductListImage flag is read again on every HasImage
        /// set.
        /// </summary>
        private CompanyService _companyService;

        public string Title
        {
            set { _titleTextView.Text = value; }
        }

        public string Subtitle
        {
            set
            {
                // An empty subtitle hides the view and stretches the title to fill. A non-empty
                // value shows it again and gives the title back its inflated layout.
                if (!string.IsNullOrEmpty(value))
                {
                    _subTitleTextView.Text = value;
                    _subTitleTextView.Visibility = ViewStates.Visible;
                    // A recycled cell may still carry the match-parent layout from an earlier
                    // empty subtitle. For example, binding "Pizza" with "" and then "Salad" with
                    // "Fresh" to the same holder needs this restore.
                    _titleTextView.LayoutParameters = _titleLayoutParams;
                }
                else
                {
                    _subTitleTextView.Visibility = ViewStates.Gone;
                    // A new object is made on each call, so the saved title parameters are never
                    // modified.
                    Android.Widget.LinearLayout.LayoutParams lp = new Android.Widget.LinearLayout.LayoutParams(Android.Widget.LinearLayout.LayoutParams.MatchParent, Android.Widget.LinearLayout.LayoutParams.MatchParent);
                    _titleTextView.LayoutParameters = lp;
                }
            }
        }

        public decimal Price
        {
            // Uses the currency of the company held in the session at bind time.
            set { _priceTextView.Text = CurrencyHelper.GetFormatted(Container.Resolve<ISessionService>().Company.Currency, value); }
        }

        public bool HasImage
        {
            get { return _hasImage; }
            set
            {
                // The image is hidden when the company turns off product list images, even if the
                // product has one.
                if (value && _companyService.ShowProductListImage)
                {
                    _hasImage = true;
                    _productWebImageView.LayoutParameters = _imageLayoutParams;
                    _productWebImageView.Visibility = ViewStates.Visible;
                }
                else
                {
                    _hasImage = false;
                    // These sizes are raw pixels, not dp, until an image shows again.
                    Android.Widget.RelativeLayout.LayoutParams lp = new Android.Widget.RelativeLayout.LayoutParams(55, 45);
                    lp.SetMargins(0, 0, 0, 0);
                    _productWebImageView.LayoutParameters = lp;
                    _productWebImageView.Visibility = ViewStates.Gone;
                }
            }
        }

        public ProductListCell(View view, Action<int> listener)
            : base(view)
        {
            // Resolved before the views are looked up, because the HasImage setter depends on it.
            _companyService = Container.Resolve<CompanyService>();

            _titleTextView = view.FindViewById<TextView>(((Activity)view.Context).GetId("ProductListCellTitleTextView"));
            _subTitleTextView = view.FindViewById<TextView>(((Activity)view.Context).GetId("ProductListCellSubtitleTextView"));
            _priceTextView = view.FindViewById<TextView>(((Activity)view.Context).GetId("ProductListCellPriceTextView"));
            _productWebImageView = view.FindViewById<WebImageView>(((Activity)view.Context).GetId("ProductListCellProductWebImageView"));
            _titleLayoutParams = _titleTextView.LayoutParameters;
            // Both layouts are captured right after inflation, before any property setter has
            // changed them.
            _imageLayoutParams = _productWebImageView.LayoutParameters;

            // Position is read when the click happens, so the click reports the row this recycled
            // holder is bound to at that moment.
            view.Click += (sender, e) => listener(Position);
        }

        /// <summary>
        /// Passes the URL straight to the image view, which does the loading.
        /// </summary>
        public void DownloadImage(string url)
        {
            _productWebImageView.DownloadImage(url);
        }
    }

    /// <summary>
    /// Unlike CategoryAdapter, there is no header row, so positions map straight onto _items.
    /// </summary>
    public class ProductAdapter : RecyclerView.Adapter
    {
        private Activity _activity;
        /// <summary>
        /// Position i binds _items[i], with no offset.
        /// </summary>
        private List<ProductDTO> _items;
        /// <summary>
        /// Only the constructor sets this. Switching between list and grid therefore needs a new
        /// adapter.
        /// </summary>
        private ProductListType _listType;

        /// <summary>
        /// The int argument is an index into _items.
        /// </summary>
        public event EventHandler<int> ItemClick;

        public ProductAdapter(Activity activity, List<ProductDTO> items, ProductListType listType)
        {
            _activity = activity;
            _items = items;
            _listType = listType;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Any list type other than List uses the grid cell, so OnBindViewHolder has to make
            // the same split.
            if (_listType == ProductListType.List)
            {
                // attachToRoot is false because RecyclerView attaches the returned view itself.
                var inflater = LayoutInflater.From(parent.Context).Inflate(((Activity)parent.Context).GetLayout("product_list_cell"), parent, false);
                return new ProductListCell(inflater, OnClick);
            } 

            var inflater2 = LayoutInflater.From(parent.Context).Inflate(((Activity)parent.Context).GetLayout("product_grid_cell"), parent, false);
            return new ProductGridCell(inflater2, OnClick);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Read before the branch, because both cell kinds need the product. The position is
            // always below ItemCount.
            var product = _items[position];
            if (_listType == ProductListType.List)
            {
                var viewHolder = (holder as ProductListCell);
                viewHolder.Title = product.Name;
                // A null or empty short description hides the subtitle and lets the title fill the
                // space.
                viewHolder.Subtitle = product.ShortDescription;
                viewHolder.Price = product.Price;
                // When there is no image, HasImage is false and the image view is hidden instead
                // of cleared.
                if (product.Image != null)
                {
                    viewHolder.HasImage = true;
                    viewHolder.DownloadImage(product.Image.ThumbnailUrl);
                }
                else
                {
                    viewHolder.HasImage = false;
                }
            }
            else
            {
                // The cast holds because any non-List type was created as a ProductGridCell.
                var viewHolder = (holder as ProductGridCell);
                viewHolder.Title = product.Name;
                viewHolder.Price = product.Price;
                // A product without an image clears the picture that a recycled cell may still show.
                viewHolder.DownloadImage(product.Image?.ThumbnailUrl);
            }
        }

        /// <summary>
        /// Equal to the product count, so an empty list shows no rows.
        /// </summary>
        public override int ItemCount
		{
			get
			{
                return _items.Count;
			}
		}

        /// <summary>
        /// The position is forwarded unchanged. For example, a click on row 4 refers to _items[4].
        /// </summary>
        private void OnClick(int position)
        {
            if (ItemClick != null)
                ItemClick(this, position);
        }
    }
}

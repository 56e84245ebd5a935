/*
 * Fills a RecyclerView with one header row for the session's current restaurant, followed by one
 * row per category in _items. GetItemViewType picks the row kind from the position alone.
 * OnCreateViewHolder inflates the matching cell and gives it a click callback. OnBindViewHolder
 * fills the header from the session service and fills category rows from _items, shifted by one.
 * Category clicks come back through ItemClick as indexes into _items, and header button presses
 * come back through ButtonClick. CategoryListCell keeps its image view's inflated layout so a
 * recycled cell can switch its image off and on again.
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
using Magnet.Mobile.Helpers;
using Android.Content;
using System.Linq;

namespace Magnet.Mobile.Droid
{
    /// <summary>
    /// Row 0 is always the header for the selected restaurant. Category i is shown at row i + 1.
    /// </summary>
    public class CategoryAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// These values are the RecyclerView view type ids, so header and category cells are
        /// recycled in separate pools and never swapped.
        /// </summary>
        private enum CategoryListViewType
        {
            Restaurant = 1,
            Category = 2,
        }

        private Activity _activity;
        /// <summary>
        /// Held as given and read on every bind and count. Index i here is adapter row i + 1.
        /// </summary>
        private List<CategoryDTO> _items;
        private CategoryListType _listType;
        /// <summary>
        /// Resolved once in the constructor. The header reads LastCartRestaurant and
        /// LastOrderMethod from it each time it is bound.
        /// </summary>
        private ISessionService _sessionService;

        public event EventHandler<int> ItemClick;
        public event EventHandler<int> ButtonClick;

        public CategoryAdapter(Activity activity, List<CategoryDTO> items, CategoryListType listType)
        {
            _activity = activity;
            _items = items;
            _listType = listType;
            _sessionService = Container.Resolve<ISessionService>();
        }

        /// <summary>
        /// Only the position decides the type. For example, position 0 gives 1 (Restaurant) and
        /// position 3 gives 2 (Category).
        /// </summary>
        public override int GetItemViewType(int position)
        {
            if (position == 0)
                return (int)CategoryListViewType.Restaurant;
            else
                return (int)CategoryListViewType.Category;

        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            if (viewType == (int)CategoryListViewType.Restaurant)
            {
                // attachToRoot is false because RecyclerView attaches the returned view itself.
                var inflater = LayoutInflater.From(parent.Context).Inflate(((Activity)parent.Context).GetLayout("restaurant_cell"), parent, false);
                return new RestaurantCell(inflater, OnButtonClick);

            }

            // Only the list layout is built. For any other list type, category rows get a null
            // holder.
            if (_listType == CategoryListType.List)
            {
                var inflater = LayoutInflater.From(parent.Context).Inflate(((Activity)parent.Context).GetLayout("category_list_cell"), parent, false);
                return new CategoryListCell(inflater, OnClick);
            }
            
            return null;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // The cast relies on GetItemViewType giving row 0 the header type. Single throws
            // unless exactly one of the restaurant's order methods matches LastOrderMethod.
            if (position == 0)
            {
                (holder as RestaurantCell).Title = _sessionService.LastCartRestaurant.Name;
                (holder as RestaurantCell).Subtitle = _sessionService.LastCartRestaurant.Address;
                (holder as RestaurantCell).OrderMethod = _sessionService.LastCartRestaurant.OrderMethods.Single(x => x.OrderMethod == _sessionService.LastOrderMethod);
                return;
            }

            // This is the same List check as in OnCreateViewHolder. For other list types, category
            // rows are left unbound.
            if (_listType == CategoryListType.List)
            {
                // For example, adapter position 3 binds _items[2].
                var category = _items[position - 1];

                var viewHolder = (holder as CategoryListCell);
                viewHolder.Title = category.Name;
                // HasImage is set before the download so that the view is visible and has its
                // inflated layout when the image arrives.
                if (category.Image != null)
                {
                    viewHolder.HasImage = true;
                    viewHolder.DownloadImage(category.Image.ThumbnailUrl);
                }
                else
                {
                    viewHolder.HasImage = false;
                }
            }
        }

        public override int ItemCount
		{
			get
			{
                // The extra 1 is the restaurant header, so an empty category list still shows one
                // row.
                return 1 + _items.Count;
			}
		}

        /// <summary>
        /// Only category cells are given this callback, so row 0 never reaches it and no index of
        /// -1 is raised.
        /// </summary>
        private void OnClick(int position)
        {
            // Turns the adapter position back into an index in _items by taking away the header
            // row.
            if (ItemClick != null)
                ItemClick(this, position - 1);
        }

        /// <summary>
        /// The index is passed on unchanged, because the header cell chooses it and no row offset
        /// applies.
        /// </summary>
        private void OnButtonClick(int buttonIndex)
        {
            if (ButtonClick != null)
                ButtonClick(this, buttonIndex);
        }
    }

    public class CategoryListCell : RecyclerView.ViewHolder
    {
        /// <summary>
        /// Holds the last value given to HasImage.
        /// </summary>
        private bool _hasImage;
        private WebImageView _categoryWebImageView;
        /// <summary>
        /// Saved in the constructor before HasImage can replace the layout, so it always holds the
        /// layout file's own parameters.
        /// </summary>
        private ViewGroup.LayoutParams _imageLayoutParams;
        private TextView _titleTextView;

        public string Title
        {
            set { _titleTextView.Text = value; }
        }

        public bool HasImage
        {
            get { return _hasImage; }
            set
            {
                // Setting true brings the view back with its inflated layout after a recycled false
                // hid it.
                if (value)
                {
                    _hasImage = true;
                    // If the inflated view had no layout parameters, the current ones are left in
                    // place.
                    if (_imageLayoutParams != null)
                        _categoryWebImageView.LayoutParameters = _imageLayoutParams;
                    _categoryWebImageView.Visibility = ViewStates.Visible;
                }
                else
                {
                    _hasImage = false;
                    // These sizes are raw pixels, not dp.
                    Android.Widget.RelativeLayout.LayoutParams lp = new Android.Widget.RelativeLayout.LayoutParams(55, 45);
                    lp.SetMargins(0, 0, 0, 0);
                    _categoryWebImageView.LayoutParameters = lp;
                    _categoryWebImageView.Visibility = ViewStates.Gone;
                }
            }
        }

        public CategoryListCell(View view, Action<int> listener)
            : base(view)
        {
            _categoryWebImageView = view.FindViewById<WebImageView>(((Activity)view.Context).GetId("CategoryListCellCategoryWebImageView"));
            // This is read right after inflation. Reading it later could capture the small hidden
            // layout instead.
            _imageLayoutParams = _categoryWebImageView.LayoutParameters;
            _titleTextView = view.FindViewById<TextView>(((Activity)view.Context).GetId("CategoryListCellTitleTextView"));

            // Position is read at click time, so the click reports the row the holder is bound to
            // now.
            view.Click += (sender, e) => listener(Position);
        }

        public void DownloadImage(string url)
        {
            // Passes the URL straight to the image view, which does the loading.
            _categoryWebImageView.DownloadImage(url);
        }
    }
}

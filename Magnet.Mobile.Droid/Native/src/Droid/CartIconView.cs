/*
 * A red horizontal bar, at least one action bar tall, that shows an item-count label followed by a
 * cart image, both centered vertically with 10 dp margins. The given context must be an Activity,
 * because both the image lookup and the height lookup cast it to one.
 */
using System;

using Android.App;
using Android.Widget;
using Android.Views;
using Android.Content;
using Android.Content.Res;
using Magnet.Mobile.Helpers;
using Android.Util;
using Android.Graphics;
namespace Magnet.Mobile.Droid
{
    public class CartIconView: LinearLayout
    {
        private Context _context;
        private string _itemCountText;
        private TextView _itemCountTextView;
        private ImageView _cartImageView;
        public CartIconView(Context context, string itemCountText) : base(context)
        {
            _context = context;
            _itemCountText = itemCountText;

            Orientation = Orientation.Horizontal;
            SetBackgroundColor(Color.Red);
            // Uses the theme's action bar size, which is 0 if the theme does not define it.
            SetMinimumHeight(ActionBarHeight);
            Clickable = true;

            _itemCountTextView = new TextView(context);
            _itemCountTextView.SetTextColor(Color.White);
            _itemCountTextView.SetBackgroundColor(Color.Transparent);
            _itemCountTextView.SetTextSize(ComplexUnitType.Sp, 20f);
            _itemCountTextView.Text = itemCountText;
            var itemLP = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            itemLP.LeftMargin = DimensionHelper.DpToPixel(10f);
            itemLP.Gravity = GravityFlags.Center;
            AddView(_itemCountTextView, itemLP);

            _cartImageView = new ImageView(context);
            _cartImageView.SetImageResource(ViewExtension.GetDrawableId((Activity)context, "shopping_cart"));
            var imgLP = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            imgLP.LeftMargin = DimensionHelper.DpToPixel(10f);
            imgLP.RightMargin = DimensionHelper.DpToPixel(10f);
            imgLP.Gravity = GravityFlags.Center;
            AddView(_cartImageView, imgLP);
        }

        public int ActionBarHeight {
            get {
                // Reads the single ActionBarSize attribute from the activity's theme.
                // GetDimension(0, 0) gives pixels for index 0 and falls back to 0 when the
                // attribute is unset. Recycle returns the array for reuse, so the value is read
                // before recycling.
                TypedArray styledAttributes = ((Activity)_context).Theme.ObtainStyledAttributes(new int[] { global::Android.Resource.Attribute.ActionBarSize });
                var actionBarHeight = (int)styledAttributes.GetDimension(0,0);
                styledAttributes.Recycle();
                return actionBarHeight;
            }
        }
    }
}

/*
 * Backs a list view with the caller's cart lines: GetView fills a CartCell for each row, GetItemId
 * and Count read the shared list, and a row-button tap is passed on through OnTableRowSelected
 * together with the line itself. The list is kept as the reference the caller passed, not copied,
 * so changes the caller makes to it show on the next redraw.
 */
using System.Collections.Generic;

using Android.App;
using Android.Views;

using Magnet.Mobile.DTO;

namespace Magnet.Mobile.Droid
{
    /// <summary>
    /// Lists the cart's lines; a tapped line is reported with its CartItemDTO.
    /// </summary>
    public class CartAdapter : BaseAdapter
    {
        private Activity _activity;
        private List<CartItemDTO> _items;

        public CartAdapter(Activity activity, List<CartItemDTO> items) : base(activity) {
            _activity = activity;
            _items = items;
        }

        public override Java.Lang.Object GetItem(int position) {
            return null;
        }

        public override long GetItemId(int position) {
            // Row ids are the lines' own IDs; position must lie in 0 to Count - 1 or the list
            // indexer throws.
            return _items[position].ID;
        }

        public override View GetView(int position, View convertView, ViewGroup parent) {
            CartItemDTO item = _items[position];
            return new CartCell(convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.cart_cell, parent, false)) {
                // A combo's child line goes with its main line's quantity, so it shows none.
                Quantity = item.ParentID == null ? item.Quantity.ToString() : string.Empty,
                Heading = item.Name,
                SubHeading = item.Description,
                SubTotal = item.SubTotal
            }.View;
        }

        public override int Count {
            get { return _items.Count; }
        }

        public override void RowButtonClick(int position) {
            base.RowButtonClick(position);
            OnTableRowSelected(position, _items[position]);
        }
    }
}

/*
 * Binds a caller-supplied list of restaurant tables to a list view, shows each table's name and
 * reports a tapped table through the row-selected event.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Java.Lang;
using Magnet.Mobile.DTO;

namespace Magnet.Mobile.Droid
{
    public class RestaurantTableAdapter : BaseAdapter
    {
        private List<RestaurantTableDTO> _items;
        private Activity _activity;

        public RestaurantTableAdapter(Activity activity, List<RestaurantTableDTO> items)
            : base(activity)
        {
            _activity = activity;
            // The caller's list is stored, not copied.
            _items = items;
        }

        public override Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            // Row ids are the tables' IDs rather than positions.
            return _items[position].ID;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = _items[position];
            var cell = convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.restaurant_table_cell, parent, false);
            var restaurantTableCell = new RestaurantTableCell(cell)
            {
                Name = item.Name
            };
            return restaurantTableCell.View;
        }

        public override int Count { get { return _items.Count; } }

        public override void RowButtonClick(int position)
        {
            // The base handler runs first, then the whole table DTO is sent as the event data.
            base.RowButtonClick(position);
            var item = _items[position];
            OnTableRowSelected(position, item);
        }
    }
}

/*
 * Feeds a fixed list of byte-keyed address type names into a list view, one row per pair showing
 * its name. The byte key doubles as the row id. A row click reports the row index together with
 * its key/value pair, which AddressTypeScreen turns into its result.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Widget;
using Android.Views;
using Android.OS;
using Android.Graphics.Drawables;
using Android.Graphics;

namespace Magnet.Mobile.Droid
{
    public class AddressTypeAdapter : BaseAdapter
    {
        private Activity _activity;
        private List<KeyValuePair<byte, String>> _items;

        public AddressTypeAdapter(Activity activity, List<KeyValuePair<byte, String>> items) : base(activity)
        {
            _activity = activity;
            _items = items;
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            // Ids come from the byte key, not the position, so keys 1, 2 and 3 give ids 1, 2 and 3
            // in whatever order the list holds them.
            return _items[position].Key;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            KeyValuePair<byte, String> item = _items[position];
            // A recycled convertView is rebound in place, and address_type_cell is inflated only
            // when the list offers none.
            AddressTypeCell cell = new AddressTypeCell(convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.address_type_cell, parent, false))
            {
                Name = item.Value
            };
            return cell.View;
        }

        public override int Count
        {
            get
            {
                return _items.Count;
            }
        }

        public override void RowButtonClick(int position)
        {
            base.RowButtonClick(position);
            KeyValuePair<byte, String> item = _items[position];
            // The pair itself is the selection data, and AddressTypeScreen casts it back to
            // KeyValuePair<byte, String>.
            OnTableRowSelected(position, item);
        }

    }
}

/*
 * Binds state DTOs to us_state_cell rows that show only the state name. A tapped row's DTO goes on
 * through OnTableRowSelected, which UsStateScreen turns into the activity result.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Magnet.Mobile.DTO;
using Magnet.Mobile;

namespace Magnet.Mobile.Droid
{
    public class UsStateAdapter : BaseAdapter
    {
        private Activity _activity;
        private List<UsStateDTO> _items;

        public UsStateAdapter(Activity activity, List<UsStateDTO> items) : base(activity)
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
            // Row IDs are the states' own IDs.
            return _items[position].ID;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = _items[position];
            var cell = new UsStateCell(convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.us_state_cell, parent, false));
            cell.Name = item.Name;
            return cell.View;
        }

        public override int Count
        {
            get { return _items.Count; }
        }

        public override void RowButtonClick(int position)
        {
            base.RowButtonClick(position);
            var selectedItem = _items[position];
            // The DTO passed here is what UsStateScreen.HandleTableRowSelected casts back to
            // UsStateDTO.
            OnTableRowSelected(position, selectedItem);
        }
    }
}

/*
 * Binds delivery-area DTOs to us_delivery_area_cell rows, each showing a zip code and minimum
 * amount. RowButtonClick passes the tapped DTO on through OnTableRowSelected.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Magnet.Mobile.DTO;
using Magnet.Mobile;

namespace Magnet.Mobile.Droid
{
    public class UsDeliveryAreaAdapter : BaseAdapter
    {
        private Activity _activity;
        private List<UsDeliveryAreaDTO> _items;

        public UsDeliveryAreaAdapter(Activity activity, List<UsDeliveryAreaDTO> items) : base(activity)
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
            // Unlike the address and state adapters, item IDs here are row positions, not DTO IDs.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = _items[position];

            var cell = new UsDeliveryAreaCell(convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.us_delivery_area_cell, parent, false));
            // Formatting with "{0}" turns the zip code into its string form whatever its type, and
            // a null becomes an empty string.
            cell.ZipCode = string.Format("{0}", item.ZipCode);
            // The currency formatting happens in the UsDeliveryAreaCell.MinAmount setter.
            cell.MinAmount = item.MinAmount;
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
            OnTableRowSelected(position, selectedItem);
        }
    }
}

/*
 * Binds a list of address DTOs to list rows. Each GetView reuses or inflates a us_address_cell
 * view, wraps it in UsAddressCell and fills its text. RowButtonClick hands the tapped DTO on
 * through OnTableRowSelected, and selectForCheckOut only controls whether rows show an arrow.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Magnet.Mobile.DTO;
using Magnet.Mobile;

namespace Magnet.Mobile.Droid
{
    public class UsAddressAdapter : BaseAdapter
    {
        private Activity _activity;
        private bool _selectForCheckOut;
        private List<UsAddressDTO> _items;

        public UsAddressAdapter(Activity activity, List<UsAddressDTO> items, bool selectForCheckOut)
            : base(activity)
        {
            _activity = activity;
            _items = items;
            _selectForCheckOut = selectForCheckOut;
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            // Row IDs are the addresses' own IDs rather than positions.
            return _items[position].ID;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = _items[position];
            // A new UsAddressCell wraps even a recycled view, so its child views are looked up
            // again on every call.
            var cell = new UsAddressCell(convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.us_address_cell, parent, false));
            cell.AddressType = EnumHelper.AddressTypeToString((AddressType)item.AddressType);
            // City "A", StateName "B" and ZipCode "1" show as "A B - 1". Below, StreetAddress "S"
            // with an empty AddressDetail gives "S " with a trailing space.
            cell.CityStateZipCode = string.Format("{0} {1} - {2}", item.City, item.StateName, item.ZipCode);
            cell.StreetAddress = string.Format("{0} {1}", item.StreetAddress, item.AddressDetail);
            // The number is inserted at the {0} placeholder of the localised SHORT_PHONE_FORMAT.
            cell.PhoneNumber = string.Format(Lang.Get(LangKey.SHORT_PHONE_FORMAT), item.Phone);
            cell.ShowArrow = _selectForCheckOut;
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

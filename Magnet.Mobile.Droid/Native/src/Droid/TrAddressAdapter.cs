/*
 * Binds TrAddressDTO records to a ListView as TrAddressCell rows. Each row shows the address type,
 * a district/county/city line, the street with its directions, and the phone number. The arrow is
 * shown only in checkout selection mode. Row ids are the address IDs, and a tap routed through
 * RowButtonClick raises the base row-selected event with the record.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using Magnet.Mobile.DTO;

namespace Magnet.Mobile.Droid
{
	public class TrAddressAdapter : BaseAdapter
	{
		private Android.App.Activity _activity;
		private bool _selectForCheckOut;
		private List<TrAddressDTO> _items;

		public TrAddressAdapter(Android.App.Activity activity, List<TrAddressDTO> items, bool selectForCheckOut)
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
			return _items[position].ID;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var item = _items[position];
			var view = convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.tr_address_cell, parent, false);
			var cell = new TrAddressCell(view);

			cell.AddressType = EnumHelper.AddressTypeToString((AddressType)item.AddressType);
			// Smallest area first: district, then county, then city, separated by " / ".
			cell.CityCountyDistrict = string.Format("{0} / {1} / {2}", item.DistrictName, item.CountyName, item.CityName);
			// Directions go on a second line under the street address. Empty directions still
			// leave the trailing newline.
			cell.StreetAddress = string.Format("{0}\n{1}", item.StreetAddress, item.Directions);
			cell.PhoneNumber = string.Format(Lang.Get(LangKey.SHORT_PHONE_FORMAT), item.Phone);
			cell.ShowArrow = _selectForCheckOut;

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

			var item = _items[position];
			OnTableRowSelected(position, item);
		}
	}
}

/*
 * Binds a list of GbAddressDTO records to a ListView for GbAddressScreen. Each row is inflated
 * once or reused, wrapped in a GbAddressCell and filled from the record at its position. A tap
 * routed through RowButtonClick raises the base adapter's row-selected event with the record
 * itself, so the screen receives the DTO directly. The checkout flag only decides whether each row
 * shows its arrow.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using Magnet.Mobile.DTO;

namespace Magnet.Mobile.Droid
{
	public class GbAddressAdapter : BaseAdapter
	{
		private Android.App.Activity _activity;
		private bool _selectForCheckOut;
		private List<GbAddressDTO> _items;

		public GbAddressAdapter(Android.App.Activity activity, List<GbAddressDTO> items, bool selectForCheckOut)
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
			// Row ids are the address record IDs, not list positions.
			return _items[position].ID;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var item = _items[position];
			var view = convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.gb_address_cell, parent, false);
			var cell = new GbAddressCell(view);

			cell.AddressType = EnumHelper.AddressTypeToString((AddressType)item.AddressType);
			// Example: PostCode "AB1", StreetCode "2CD" and City "Town" give "AB1 2CD - Town".
			cell.PostCodeAndCity = string.Format("{0} {1} - {2}", item.PostCode, item.StreetCode, item.City);
			cell.StreetAddress = string.Format("{0}", item.StreetAddress);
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

/*
 * Binds TrDeliveryAreaDTO records to a ListView for TrDeliveryAreaScreen. Each TrDeliveryAreaCell
 * shows the district, a county/city line and the minimum amount. Row ids are plain positions. A
 * tap forwarded to RowButtonClick raises the row-selected event with the record.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using Magnet.Mobile.DTO;

namespace Magnet.Mobile.Droid
{
	public class TrDeliveryAreaAdapter : BaseAdapter
	{
		private Android.App.Activity _activity;
		private List<TrDeliveryAreaDTO> _items;

		public TrDeliveryAreaAdapter(Android.App.Activity activity, List<TrDeliveryAreaDTO> items)
			: base(activity)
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
			// Positions serve as ids because no record ID is read from these items.
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var item = _items[position];
			var view = convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.tr_delivery_area_cell, parent, false);
			var cell = new TrDeliveryAreaCell(view);

			cell.District = item.DistrictName;
			// County comes before city, so county "X" and city "Y" give "X / Y".
			cell.CityAndCounty = string.Format("{0} / {1}", item.CountyName, item.CityName);
			cell.MinAmount = item.MinAmount;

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

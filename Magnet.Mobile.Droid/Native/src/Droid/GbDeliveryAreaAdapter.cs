/*
 * Binds a list of GbDeliveryAreaDTO records to a ListView. Each row is filled into a
 * GbDeliveryAreaCell that shows the post code, the area name and the minimum order amount. A tap
 * sent to RowButtonClick raises the base adapter's row-selected event with the record.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using Magnet.Mobile.DTO;

namespace Magnet.Mobile.Droid
{
	public class GbDeliveryAreaAdapter : BaseAdapter
	{
		private Android.App.Activity _activity;
		private List<GbDeliveryAreaDTO> _items;

		public GbDeliveryAreaAdapter(Android.App.Activity activity, List<GbDeliveryAreaDTO> items)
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
			// Row ids are positions here, whereas the address adapters use record IDs.
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var item = _items[position];
			var view = convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.gb_delivery_area_cell, parent, false);
			var cell = new GbDeliveryAreaCell(view);

			// Example: PostCode "1000" and Name "Centre" give "1000 - Centre".
			cell.PostCodeAndName = string.Format("{0} - {1}", item.PostCode, item.Name);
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

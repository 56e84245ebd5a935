/*
 * Binds TrCountyDTO records to a ListView, with one TrCountyCell per row showing just the county
 * name. Row ids come from the county IDs. A tap passed to RowButtonClick raises the base adapter's
 * row-selected event with the record, so a subscriber receives the whole county object rather than
 * only its position.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using Magnet.Mobile.DTO;

namespace Magnet.Mobile.Droid
{
	public class TrCountyAdapter : BaseAdapter
	{
		private Android.App.Activity _activity;
		private List<TrCountyDTO> _items;

		public TrCountyAdapter(Android.App.Activity activity, List<TrCountyDTO> items)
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
			return _items[position].ID;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var item = _items[position];
			// convertView is non-null only for a recycled row, and that view is rebound with the
			// new name.
			var view = convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.tr_county_cell, parent, false);
			var cell = new TrCountyCell(view);

			cell.Name = item.Name;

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

/*
 * Feeds the table list from table DTOs: each row shows the table's name and its row ID is the
 * table ID. A row click passes the TableDTO on through OnTableRowSelected, while GetItem returns
 * null, so row data reaches listeners only through that event.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Views;

using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;

namespace Magnet.Mobile.Droid
{
	public class TableAdapter : BaseAdapter
	{
		private Activity _activity;
		List<TableDTO> _items;

		public TableAdapter (Activity activity, List<TableDTO> items) : base (activity)
		{
			_activity = activity;
			_items = items;
		}

		public override int Count { get { return _items.Count; } }

		public override Java.Lang.Object GetItem (int position)
		{
			return null;
		}

		public override long GetItemId (int position)
		{
			return _items [position].ID;
		}

		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			var item = _items [position];
			
			// A convertView from the list is reused; otherwise a new row is inflated from
			// table_cell.
			var cell = new TableCell (convertView ?? _activity.LayoutInflater.Inflate (Resource.Layout.table_cell, parent, false));
			cell.Table = item.Name;
		
			return cell.View;
		}

		public override void RowButtonClick (int position)
		{
			base.RowButtonClick (position);
			
			var item = _items [position];		
			OnTableRowSelected (position, item);
		}
	}
}

/*
 * Feeds the arrival time list: each row shows the label of a minutes-label pair, its row ID is the
 * minutes value, and a row click passes the whole pair on through OnTableRowSelected.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Views;

namespace Magnet.Mobile.Droid
{
	public class EstimatedArrivalTimeAdapter : BaseAdapter
	{
		private Activity _activity;
		List<KeyValuePair<byte, string>> _items;

		public EstimatedArrivalTimeAdapter (Activity activity, List<KeyValuePair<byte, string>> items) : base (activity)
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
			return (int)_items [position].Key;
		}

		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			var item = _items [position];

			// A convertView from the list is reused and otherwise a new row is inflated; the cell
			// wrapper is rebuilt on each call.
			var cell = new EstimatedArrivalTimeCell (convertView ?? _activity.LayoutInflater.Inflate (Resource.Layout.estimated_arrival_time_cell, parent, false));
			cell.EstimatedArrivalTime = item.Value;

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

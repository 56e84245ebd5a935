using System.Collections.Generic;
using Android.App;
using Android.Views;

using Magnet.Mobile.DTO;

namespace Magnet.Mobile.Droid
{
	/// <summary>
	/// Binds the branches, in the order LocationScreen sorted them (by distance or by name), to a
	/// list; row selection hands the RestaurantDistanceDTO to TableRowSelected subscribers.
	/// </summary>
	public class LocationAdapter : BaseAdapter
	{
		private Activity _activity;
		private List<RestaurantDistanceDTO> _items;

		public LocationAdapter(Activity activity, List<RestaurantDistanceDTO> items) : base(activity)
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
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			RestaurantDTO item = _items[position].Restaurant;
			var view = convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.location_cell, parent, false);
			var locationCell = new LocationCell(view)
			{
				Title = item.Name,
				Subtitle = item.Address,
				OrderMethods = item.OrderMethods
			};
			return locationCell.View;
		}

		public override int Count
		{
			get { return _items.Count; }
		}

		public override void RowButtonClick(int position)
		{
			base.RowButtonClick(position);
			OnTableRowSelected(position, _items[position]);
		}
	}
}

using System.Collections.Generic;
using System.Linq;
using Android.App;

using Magnet.Mobile.DTO;

namespace Magnet.Mobile.Droid
{
	/// <summary>
	/// LocationSearchAdapter's rows for the branches in the order LocationScreen sorted them (by
	/// distance or by name); row selection hands the RestaurantDistanceDTO to TableRowSelected
	/// subscribers.
	/// </summary>
	public class LocationAdapter : LocationSearchAdapter
	{
		private List<RestaurantDistanceDTO> _items;

		public LocationAdapter(Activity activity, List<RestaurantDistanceDTO> items) : base(activity, items.Select(x => x.Restaurant).ToList())
		{
			_items = items;
		}

		public override void RowButtonClick(int position)
		{
			OnTableRowSelected(position, _items[position]);
		}
	}
}

/*
 * Binds the restaurant search results to a list view, one location_cell row per RestaurantDTO
 * showing its name, address and order methods. Unlike the city and district adapters, the row id
 * is the position itself. RowButtonClick hands the position and the restaurant to
 * OnTableRowSelected, which is how LocationSearchScreen learns which restaurant was picked.
 */
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Magnet.Mobile.DTO;

namespace Magnet.Mobile.Droid
{
	public class LocationSearchAdapter : BaseAdapter
	{
		#region Declarations

		private Activity _activity;
		private List<RestaurantDTO> _items;

		#endregion

		#region Constructors

		public LocationSearchAdapter(Activity activity, List<RestaurantDTO> items) : base(activity)
		{
			_activity = activity;
			_items = items;
		}

		#endregion

		#region Public methods

		public override Java.Lang.Object GetItem(int position)
		{
			return null;
		}

		public override long GetItemId(int position)
		{
			// The id is the index, so row 3 has id 3 whatever the restaurant is.
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			RestaurantDTO item = _items[position];

			// A recycled row is reused; otherwise the row is inflated without attaching it,
			// leaving that step to the list view.
			var view = convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.location_cell, parent, false);

			// A new LocationCell wraps the view on each call and fills in the three fields from
			// the DTO.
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
			get
			{
				return _items.Count;
			}
		}

		public override void RowButtonClick(int position)
		{
			base.RowButtonClick(position);

			RestaurantDTO item = _items[position];

			OnTableRowSelected(position, item);
		}

		#endregion
	}
}

/*
 * Binds a list of CityTownDTO items to a list view, one city_town_cell row per item, with each
 * row's id taken from the DTO's ID. A tapped row is passed by position to RowButtonClick, which
 * looks up the DTO and hands the position and DTO on to OnTableRowSelected.
 */
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Magnet.Mobile.DTO;

namespace Magnet.Mobile.Droid
{
	public class CityTownAdapter : BaseAdapter
	{
		#region Declarations

		private Activity _activity;
		private List<CityTownDTO> _items;

		#endregion

		#region Constructors

		public CityTownAdapter(Activity activity, List<CityTownDTO> items) : base(activity)
		{
			_activity = activity;
			_items = items;
		}

		#endregion

		#region Public Methods

		public override Java.Lang.Object GetItem(int position)
		{
			// Returns null for every position; item data is only read by index in GetView and
			// RowButtonClick.
			return null;
		}

		public override long GetItemId(int position)
		{
			return _items[position].ID;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			CityTownDTO item = _items[position];
	
			// A recycled row is reused as is; otherwise the row is inflated without attaching it,
			// because the list view adds it itself.
			var view = convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.city_town_cell, parent, false);

			// A new CityTownCell wraps the view on every call, recycled or not, and its View is
			// what gets returned.
			var cityTownCell = new CityTownCell(view)
			{
				Name = item.Name
			};

			return cityTownCell.View;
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

			CityTownDTO item = _items[position];

			OnTableRowSelected(position, item);
		}

		#endregion
	}
}

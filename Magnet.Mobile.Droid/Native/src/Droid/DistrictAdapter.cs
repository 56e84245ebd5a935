/*
 * Binds a list of DistrictDTO items to a list view, one district_cell row per item, with each
 * row's id taken from the DTO's ID. RowButtonClick looks up the tapped position's DTO and passes
 * the position and the DTO to OnTableRowSelected.
 */
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Magnet.Mobile.DTO;

namespace Magnet.Mobile.Droid
{
	public class DistrictAdapter : BaseAdapter
	{
		#region Declarations

		private Activity _activity;
		private List<DistrictDTO> _items;

		#endregion

		#region Constructors

		public DistrictAdapter(Activity activity, List<DistrictDTO> items) : base(activity)
		{
			_activity = activity;
			_items = items;
		}

		#endregion

		#region Public Methods

		public override Java.Lang.Object GetItem(int position)
		{
			// Returns null for every position; rows reach their DTO by index in GetView and
			// RowButtonClick.
			return null;
		}

		public override long GetItemId(int position)
		{
			return _items[position].ID;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			DistrictDTO item = _items[position];

			// A recycled convertView is reused; otherwise the row is inflated unattached, because
			// the list view adds it itself.
			var view = convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.district_cell, parent, false);

			// A fresh DistrictCell wraps the view on each call, and its View is returned.
			var districtCell = new DistrictCell(view)
			{
				Name = item.Name
			};

			return districtCell.View;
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

			DistrictDTO item = _items[position];

			OnTableRowSelected(position, item);
		}

		#endregion
	}
}

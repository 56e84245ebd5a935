/*
 * Binds a list of StateProvinceDTO items to a list view, one state_province_cell row per item,
 * using each DTO's ID as the row id. RowButtonClick finds the tapped row's DTO by position and
 * passes the position and the DTO to OnTableRowSelected.
 */
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Magnet.Mobile.DTO;

namespace Magnet.Mobile.Droid
{
	public class StateProvinceAdapter : BaseAdapter
	{
		#region Declarations

		private Activity _activity;
		private List<StateProvinceDTO> _items;

		#endregion

		#region Constructors

		public StateProvinceAdapter(Activity activity, List<StateProvinceDTO> items) : base(activity)
		{
			_activity = activity;
			_items = items;
		}

		#endregion

		#region Public Methods

		public override Java.Lang.Object GetItem(int position)
		{
			// Returns null for every position; the DTOs are read by index in GetView and
			// RowButtonClick.
			return null;
		}

		public override long GetItemId(int position)
		{
			return _items[position].ID;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			StateProvinceDTO item = _items[position];

			// Reuses a recycled row, else inflates one unattached, because the list view adds the
			// row itself.
			var view = convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.state_province_cell, parent, false);

			// A new StateProvinceCell wraps the view on every call, and its View is returned.
			var stateProvinceCell = new StateProvinceCell(view)
			{
				Name = item.Name
			};

			return stateProvinceCell.View;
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

			StateProvinceDTO item = _items[position];

			OnTableRowSelected(position, item);
		}

		#endregion
	}
}

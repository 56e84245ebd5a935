/*
 * Binds a list of customer address records to rows of an Android list. AddressAdapter either
 * reuses the recycled row view or inflates the address_cell layout. It wraps that view in an
 * AddressCell, which looks up its child views once, and fills the cell's fields from one
 * CustomerAddressDTO. The three name-only cell classes follow the same pattern: each wraps a view
 * and sets a single text field. A row click is passed on as a selection carrying the row's
 * position and its DTO.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using Magnet.Mobile;
using Magnet.Mobile.DTO;
using System;
using System.Collections.Generic;

namespace Magnet.Mobile.Droid
{
    /// <summary>
    /// Holds the row view and its name TextView, so the write-only Name setter doesn't search the
    /// view tree each time it is set.
    /// </summary>
    public class StateProvinceCell
    {
        ImageView imgBackground;
        TextView _stateProvinceTextView;
        public View View { get; set; }

        public string Name
        {
            set { _stateProvinceTextView.Text = value; }
        }

        public StateProvinceCell(View view)
        {
            View = view;
            _stateProvinceTextView = View.FindViewById<TextView>(Resource.Id.StateProvinceCellCityNameTextView);
        }
    }

    public class CityTownCell
    {
        ImageView imgBackground;
        TextView _cityTownTextView;
        public View View { get; set; }

        public string Name
        {
            set { _cityTownTextView.Text = value; }
        }

        public CityTownCell(View view)
        {
            View = view;
            _cityTownTextView = View.FindViewById<TextView>(Resource.Id.CityTownCellCountyNameTextView);
        }
    }

    public class DistrictCell
    {
        ImageView imgBackground;
        TextView _districtTextView;
        public View View { get; set; }

        public string Name
        {
            set { _districtTextView.Text = value; }
        }

        public DistrictCell(View view)
        {
            View = view;
            _districtTextView = View.FindViewById<TextView>(Resource.Id.DistrictCellDistrictNameTextView);
        }
    }

    public class AddressCell
    {
        TextView _addressTypeTextView;
        TextView _stateProvinceCityTownDistrictTextView;
        TextView _streetAddressTextView;
        TextView _phoneNumberTextView;
        ImageView _arrowImageView;
        public View View { get; set; }

        public string AddressType
		{
			set { _addressTypeTextView.Text = value; }
		}

        public string StateProvinceCityTownDistrict
		{
			set { _stateProvinceCityTownDistrictTextView.Text = value; }
		}

        public string StreetAddress
		{
			set { _streetAddressTextView.Text = value; }
		}

        public string PhoneNumber
        {
            set { _phoneNumberTextView.Text = value; }
		}

        /// <summary>
        /// Invisible rather than Gone keeps the arrow's space in the layout, so the text lines up
        /// the same whether or not the arrow shows.
        /// </summary>
        public bool ShowArrow
        {
            set { _arrowImageView.Visibility = value ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Invisible; }
        }

        /// <summary>
        /// Each child view is looked up once; the view must come from a layout containing these
        /// ids, or FindViewById returns null and the setters below throw.
        /// </summary>
        public AddressCell(View view)
        {
            View = view;
            _addressTypeTextView = View.FindViewById<TextView>(Resource.Id.AddressCellAddressTypeTextView);
            _stateProvinceCityTownDistrictTextView = View.FindViewById<TextView>(Resource.Id.AddressCellStateProvinceCityTownDistrictTextView);
            _streetAddressTextView = View.FindViewById<TextView>(Resource.Id.AddressCellStreetAddressTextView);
            _phoneNumberTextView = View.FindViewById<TextView>(Resource.Id.AddressCellPhoneNumberTextView);
            _arrowImageView = View.FindViewById<ImageView>(Resource.Id.AddressCellArrowImageView);
        }
    }

    public class AddressAdapter : BaseAdapter
	{
		Activity _activity;
        List<CustomerAddressDTO> _items;
        bool _selectForCheckOut;

        /// <summary>
        /// The list is kept by reference, and selectForCheckOut decides whether every row shows the
        /// arrow.
        /// </summary>
        public AddressAdapter(Activity activity, List<CustomerAddressDTO> items, bool selectForCheckOut) : base(activity)
		{
			_activity = activity;
			_items = items;
			_selectForCheckOut = selectForCheckOut;
		}

		public override Java.Lang.Object GetItem(int position) { return null; }

		/// <summary>
		/// Row ids come from each DTO's ID, so position must lie in 0 to Count minus one.
		/// </summary>
		public override long GetItemId(int position) { return _items[position].ID; }

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var cdto = _items[position];
			var selectedTableCell = convertView;
			// A recycled convertView is reused as it is, so every field is rewritten below. A new
			// view is inflated without being attached to parent, because the list attaches it.
			var headerCell = new AddressCell(selectedTableCell ?? _activity.LayoutInflater.Inflate(Resource.Layout.address_cell, parent, false));
			headerCell.AddressType = EnumHelper.AddressTypeToString(cdto.AddressType);
            // Missing parts still leave their separating spaces; for example, a null district
            // gives a leading space.
            headerCell.StateProvinceCityTownDistrict = String.Format("{0} {1} {2} {3}", cdto.DistrictName, cdto.CityTownName, cdto.StateProvinceName, cdto.PostalCode);
			// The three street lines are joined by spaces, and the directions go on a second line.
			headerCell.StreetAddress = String.Format("{0} {1} {2}\n{3}", cdto.Street1, cdto.Street2, cdto.Street3, cdto.Directions);
			// The phone number goes through a localized format string, so its layout depends on
			// the current language.
			headerCell.PhoneNumber = String.Format(Lang.Get(LangKey.SHORT_PHONE_FORMAT), cdto.Phone);
            headerCell.ShowArrow = _selectForCheckOut;
			return headerCell.View;
		}

		public override int Count { get { return _items.Count; } }

        /// <summary>
        /// After the base handling, the clicked row's position and DTO are passed to
        /// OnTableRowSelected.
        /// </summary>
        public override void RowButtonClick(int position)
        {
            base.RowButtonClick(position);

            var cdto = _items[position];
            OnTableRowSelected(position, cdto);
        }
    }
}

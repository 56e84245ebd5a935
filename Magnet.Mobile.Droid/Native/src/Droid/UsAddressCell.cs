/*
 * Wraps one inflated us_address_cell row view and exposes write-only properties that push text and
 * arrow visibility into its child views. All child views are found in the constructor, so a cell
 * is usable right after creation and holds no other state.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using Magnet.Mobile;

namespace Magnet.Mobile.Droid
{
    public class UsAddressCell
    {
        private ImageView imgBackground;
        private TextView _addressTypeTextView;
        private TextView _cityStateZipCodeTextView;
        private TextView _streetAddressTextView;
        private TextView _phoneNumberTextView;
        private ImageView _arrowImageView;

        /// <summary>
        /// The view's Context is cast to Activity to resolve the id names. A view inflated by the
        /// activity's own LayoutInflater, as UsAddressAdapter does, satisfies this.
        /// </summary>
        public UsAddressCell(View view)
        {
            View = view;
            _addressTypeTextView = View.FindViewById<TextView>(((Activity)view.Context).GetId("UsAddressCellAddressTypeTextView"));
            _cityStateZipCodeTextView = View.FindViewById<TextView>(((Activity)view.Context).GetId("UsAddressCellCityStateZipCodeTextView"));
            _streetAddressTextView = View.FindViewById<TextView>(((Activity)view.Context).GetId("UsAddressCellStreetAddressTextView"));
            _phoneNumberTextView = View.FindViewById<TextView>(((Activity)view.Context).GetId("UsAddressCellPhoneNumberTextView"));
            _arrowImageView = View.FindViewById<ImageView>(((Activity)view.Context).GetId("UsAddressCellArrowImageView"));
        }

        /// <summary>
        /// The wrapped row view, which GetView hands back to the list.
        /// </summary>
        public View View { get; set; }
    
        public string AddressType
        {
            set { _addressTypeTextView.Text = value; }
        }

        public string CityStateZipCode
        {
            set { _cityStateZipCodeTextView.Text = value; }
        }

        public string StreetAddress
        {
            set { _streetAddressTextView.Text = value; }
        }

        public string PhoneNumber
        {
            set { _phoneNumberTextView.Text = value; }
        }

        public bool ShowArrow
        {
            // Invisible keeps the arrow's space in the layout, so rows line up whether or not the
            // arrow shows.
            set { _arrowImageView.Visibility = value ? ViewStates.Visible : ViewStates.Invisible; }
        }
    }
}

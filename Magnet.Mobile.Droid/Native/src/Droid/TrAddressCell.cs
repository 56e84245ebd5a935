/*
 * Wraps one inflated address row holding the address type, city/county/district, street, phone
 * number and an arrow. Each child view is found by resource name through the owning Activity. Each
 * text setter writes straight to its view, and ShowArrow toggles the arrow's visibility.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using Android.Graphics;
namespace Magnet.Mobile.Droid
{
	public class TrAddressCell
	{
        ImageView imgBackground;
        private TextView _addressTypeTextView;
        private TextView _cityCountyDistrictTextView;
        private TextView _streetAddressTextView;
        private TextView _phoneNumberTextView;
        private ImageView _arrowImageView;
        
        public TrAddressCell(View view)
        {
            View = view;
			// The view's Context is cast to Activity to resolve IDs by name, so the row must be
			// inflated from an Activity context.
			_addressTypeTextView				= View.FindViewById<TextView>(((Activity)view.Context).GetId("TrAddressCellAddressTypeTextView"));
			_cityCountyDistrictTextView			= View.FindViewById<TextView>(((Activity)view.Context).GetId("TrAddressCellCityCountyDistrictTextView"));
			_streetAddressTextView				= View.FindViewById<TextView>(((Activity)view.Context).GetId("TrAddressCellStreetAddressTextView"));
			_phoneNumberTextView				= View.FindViewById<TextView>(((Activity)view.Context).GetId("TrAddressCellPhoneNumberTextView"));
			_arrowImageView						= View.FindViewById<ImageView>(((Activity)view.Context).GetId("TrAddressCellArrowImageView"));
        }
		
		public View View { get; set; }
        public string AddressType
        {
        	set 
        	{ 
        		_addressTypeTextView.Text = value;
        	} 
        }
        public string CityCountyDistrict
        {
        	set
        	{
				_cityCountyDistrictTextView.Text	= value;
        	}
        }
        public string StreetAddress
        {
        	set
        	{
				_streetAddressTextView.Text			= value;
        	}
        }

		public string PhoneNumber
        {
        	set
        	{
				_phoneNumberTextView.Text			= value;
        	}
        }

        public bool ShowArrow
        {
        	set
        	{
				// Invisible rather than Gone keeps the arrow's space in the layout, so the row
				// takes the same room whether or not the arrow shows.
				_arrowImageView.Visibility			= value ? ViewStates.Visible : ViewStates.Invisible;
        	}
        }
	}
}

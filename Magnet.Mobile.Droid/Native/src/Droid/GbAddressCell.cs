/*
 * Wraps one inflated address row. The constructor looks up the row's four text views and its arrow
 * image by resource name once, and write-only properties then push values into them. The view's
 * Context is cast to Activity to reach GetId, so the row must come from an Activity's inflater, as
 * GbAddressAdapter does.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Magnet.Mobile.DTO;

namespace Magnet.Mobile.Droid
{
	public class GbAddressCell
	{
		private ImageView imgBackground;
		private TextView _addressTypeTextView;
		private TextView _postCodeAndCityTextView;
		private TextView _streetAddressTextView;
		private TextView _phoneNumberTextView;
		private ImageView _arrowImageView;

		public GbAddressCell(View view)
		{
			this.View = view;
			_addressTypeTextView = View.FindViewById<TextView>(((Android.App.Activity)view.Context).GetId("GbAddressCellAddressTypeTextView"));
			_postCodeAndCityTextView = View.FindViewById<TextView>(((Android.App.Activity)view.Context).GetId("GbAddressCellPostCodeAndCityTextView"));
			_streetAddressTextView = View.FindViewById<TextView>(((Android.App.Activity)view.Context).GetId("GbAddressCellStreetAddressTextView"));
			_phoneNumberTextView = View.FindViewById<TextView>(((Android.App.Activity)view.Context).GetId("GbAddressCellPhoneNumberTextView"));
			_arrowImageView = View.FindViewById<ImageView>(((Android.App.Activity)view.Context).GetId("GbAddressCellArrowImageView"));
		}

		/// <summary>
		/// The row view passed to the constructor, which the adapter returns from GetView.
		/// </summary>
		public View View { get; set; }

		public string AddressType
		{
			set
			{
				_addressTypeTextView.Text = value;
			}
		}

		public string PostCodeAndCity
		{
			set
			{
				_postCodeAndCityTextView.Text = value;
			}
		}

		public string StreetAddress
		{
			set
			{
				_streetAddressTextView.Text = value;
			}
		}

		public string PhoneNumber
		{
			set
			{
				_phoneNumberTextView.Text = value;
			}
		}

		public bool ShowArrow
		{
			set
			{
				// Invisible rather than Gone keeps the arrow's space, so rows keep the same layout
				// whether or not selection mode is on.
				_arrowImageView.Visibility = value ? ViewStates.Visible : ViewStates.Invisible;
			}
		}
	}
}

/*
 * Shows the signed-in customer's name, email, mobile number and points, and links to screens for
 * editing the profile, changing the password, managing addresses and logging out. OnCreate
 * resolves the services from the container and wires the controls. Every OnResume then shows a
 * waiting dialog and asks ShopService for the profile. The reply is handled on the UI thread: on
 * success it is stored in IUserService.Profile and copied into the text views; otherwise the
 * content stays hidden and the service reports the error. Logging out clears the shared session
 * token and profile before closing the screen.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;

namespace Magnet.Mobile.Droid
{
	[Activity()]
	public class AccountSummaryScreen : BaseScreen
	{
		private IMessageDialog _messageDialog;
		private IWaitingDialog _waitingDialog;

		private ShopService _shopService;
		private IUserService _userService;

		/// <summary>
		/// Stays invisible until a profile load succeeds and is hidden again after a failed one, so
		/// the value fields are not shown empty or out of date.
		/// </summary>
		private LinearLayout _mainLinearLayout;
		private TextView _fullNameTitleTextView;
		private TextView _fullNameTextView;
		private TextView _emailTitleTextView;
		private TextView _emailTextView;
		private TextView _mobileTitleTextView;
		private TextView _mobileTextView;
		private TextView _pointTitleTextView;
		private TextView _pointTextView;
		private Button _updateProfileButton;
		private Button _changePasswordButton;
		private Button _addressButton;
		private Button _logoutButton;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			_shopService = Container.Resolve<ShopService>();
			_userService = Container.Resolve<IUserService>();
			_waitingDialog = Container.Resolve<IWaitingDialog>();
			_messageDialog = Container.Resolve<IMessageDialog>();

			this.Window.SetBackgroundDrawableResource(this.GetDrawableId("background"));
			this.SetContentView(Resource.Layout.account_summary_screen);
			this.Title = Lang.Get(LangKey.MY_ACCOUNT_INFORMATION);

			// Must run after SetContentView, since FindViewById only finds views in the inflated
			// layout.
			this.InitializeViewControls();
		}

		protected override void OnResume()
		{
			// Runs on every resume, not only the first, so the profile is fetched again each time
			// the screen returns to the foreground, for example after UpdateProfileScreen closes.
			this.LoadProfile();
			base.OnResume();
		}

		private void InitializeViewControls()
		{
			_mainLinearLayout = this.FindViewById<LinearLayout>(Resource.Id.AccountSummaryMainLinearLayout);
			_mainLinearLayout.Visibility = ViewStates.Invisible;

			_fullNameTitleTextView = this.FindViewById<TextView>(Resource.Id.AccountSummaryFullNameTitleTextView);
			_fullNameTitleTextView.Text = Lang.Get(LangKey.FULL_NAME);

			_fullNameTextView = this.FindViewById<TextView>(Resource.Id.AccountSummaryFullNameTextView);

			_emailTitleTextView = this.FindViewById<TextView>(Resource.Id.AccountSummaryEmailTitleTextView);
			_emailTitleTextView.Text = Lang.Get(LangKey.EMAIL);

			_emailTextView = this.FindViewById<TextView>(Resource.Id.AccountSummaryEmailTextView);

			_mobileTitleTextView = this.FindViewById<TextView>(Resource.Id.AccountSummaryMobileTitleTextView);
			_mobileTitleTextView.Text = Lang.Get(LangKey.MOBILE_NUMBER);

			_mobileTextView = this.FindViewById<TextView>(Resource.Id.AccountSummaryMobileTextView);

			_pointTitleTextView = this.FindViewById<TextView>(Resource.Id.AccountSummaryPointTitleTextView);
			_pointTitleTextView.Text = Lang.Get(LangKey.POINTS);

			_pointTextView = this.FindViewById<TextView>(Resource.Id.AccountSummaryPointTextView);

			_updateProfileButton = this.FindViewById<Button>(Resource.Id.AccountSummaryUpdateProfileButton);
			_updateProfileButton.Text = Lang.Get(LangKey.UPDATE_MY_ACCOUNT_INFORMATION);
			_updateProfileButton.Click += (a, c) =>
			{
				Intent updateProfileScreen = new Intent(this, typeof(UpdateProfileScreen));
				this.StartActivity(updateProfileScreen);
			};

			_changePasswordButton = this.FindViewById<Button>(Resource.Id.AccountSummaryChangePasswordButton);
			_changePasswordButton.Text = Lang.Get(LangKey.CHANGE_MY_PASSWORD);
			_changePasswordButton.Click += (a, c) =>
			{
				Intent changePasswordScreen = new Intent(this, typeof(ChangePasswordScreen));
				this.StartActivity(changePasswordScreen);
			};

			_addressButton = this.FindViewById<Button>(Resource.Id.AccountSummaryAddressButton);
			_addressButton.Text = Lang.Get(LangKey.MY_ADDRESSES);
			_addressButton.Click += (a, c) =>
			{
				Intent addressScreen = new Intent(this, typeof(AddressScreen));
				addressScreen.PutExtra("selectForCheckOut", false);
				this.StartActivity(addressScreen);
			};
			// Counted once, when the controls are built. If no restaurant of the session's company
			// has IsOrderingEnabled set, the address button is removed with Gone, so it takes no
			// space in the layout.
			int orderableRestaurantCount = SessionService.Company.Restaurants.Where(x => x.IsOrderingEnabled).Count();
			if (orderableRestaurantCount == 0)
			{
				_addressButton.Visibility = ViewStates.Gone;
			}

			_logoutButton = this.FindViewById<Button>(Resource.Id.AccountSummaryLogoutButton);
			_logoutButton.Text = Lang.Get(LangKey.LOGOUT_ACTION);
			_logoutButton.Click += (a, c) =>
			{
				// Only the Yes action does anything, and null is passed for the No action. Yes
				// sets the session token to an empty string and the profile to null in the shared
				// IUserService before closing this screen.
				_messageDialog.Confirm(this, Lang.Get(LangKey.CONFIRMATION), Lang.Get(LangKey.LOGOUT_CONFIRMATION), Lang.Get(LangKey.YES), Lang.Get(LangKey.NO), () =>
				{
					_userService.SessionToken = string.Empty;
					_userService.Profile = null;
					this.Finish();
				}, null);
			};
		}

		private void LoadProfile()
		{
			_waitingDialog.Show(this, Lang.Get(LangKey.LOADING_PROCESS));
			_shopService.GetProfile(this.HandleGetProfileCompleted);
		}

		private void HandleGetProfileCompleted(RestResponse<ProfileResponse> response)
		{
			// The service replies through a delegate; RunOnUiThread makes sure the dialog and
			// views are touched on the UI thread, whatever thread that delegate runs on.
			this.RunOnUiThread(() =>
			{
				_waitingDialog.Hide();

				// Success needs all three: the request completed, a body was parsed and the
				// server's ErrorCode is 0. A completed reply with ErrorCode 3, say, falls to the
				// error branch.
				if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
				{
					_mainLinearLayout.Visibility = ViewStates.Visible;
					// Stored before DisplayFields runs, because DisplayFields reads the profile
					// from the user service rather than from the response.
					_userService.Profile = response.Data.Profile;
					this.DisplayFields();
				}
				else
				{
					_mainLinearLayout.Visibility = ViewStates.Invisible;
					// response.Data can be null here when the request did not complete; it is
					// passed on as is.
					_shopService.ShowErrorMessage(this, response.Data);
				}
			});
		}

		private void DisplayFields()
		{
			_fullNameTextView.Text = _userService.Profile.FullName;
			_emailTextView.Text = _userService.Profile.Email;
			_mobileTextView.Text = _userService.Profile.Mobile;
			// Points are shown with exactly two decimals in the current culture, so 12.5 becomes
			// 12.50 and 7 becomes 7.00.
			_pointTextView.Text = string.Format("{0:0.00}", _userService.Profile.Points);
		}
	}
}

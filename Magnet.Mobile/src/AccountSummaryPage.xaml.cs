/*
 * Shows the signed-in user's account details and links to profile, password, address, logout and
 * account-deletion actions. The constructor stores the injected services, sets localized text and
 * wires the buttons while the main layout stays hidden. Each time the page appears, the profile is
 * requested through the shop service. The callback hides the waiting dialog on the main thread,
 * then either stores the profile on the user service and fills the labels, or hides the layout and
 * shows an error.
 */
using System;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Helpers;
using Magnet.Mobile.Services;

using Rg.Plugins.Popup.Extensions;
using Unity.Resolution;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class AccountSummaryPage : ContentPage
	{
		private IMessageDialog _messageDialog;
		private IWaitingDialog _waitingDialog;
		private ShopService _shopService;
		private CompanyService _companyService;
		private IUserService _userService;
		private ISessionService _sessionService;

		public AccountSummaryPage (
			IMessageDialog messageDialog,
			IWaitingDialog waitingDialog,
			ShopService shopService,
			CompanyService companyService,
			IUserService userService,
			ISessionService sessionService)
		{
			InitializeComponent ();

			_messageDialog = messageDialog;
			_waitingDialog = waitingDialog;
			_shopService = shopService;
			_companyService = companyService;
			_userService = userService;
			_sessionService = sessionService;
         
            Title = Lang.Get (LangKey.MY_ACCOUNT_INFORMATION);

			// Must run after the service fields are assigned, because it reads
			// _sessionService.Company to decide whether the addresses button is visible.
			InitializeViewControls ();
		}

        protected override void OnAppearing()
        {
            // The profile is requested on every appearance, not once in the constructor, so the
            // shown values are refetched each time the page comes back into view.
            LoadProfile();
            base.OnAppearing();
        }

        private void InitializeViewControls ()
		{
			// Stays hidden until a profile load succeeds, so empty labels are never shown.
			MainFlexLayout.IsVisible = false;
     
			PointsTitleLabel.Text = Lang.Get (LangKey.POINTS);
			FullNameTitleLabel.Text = Lang.Get (LangKey.FULL_NAME);
			EmailTitleLabel.Text = Lang.Get (LangKey.EMAIL);
			MobileTitleLabel.Text = Lang.Get (LangKey.MOBILE_NUMBER);
			BirthDateTitleLabel.Text = Lang.Get (LangKey.BIRTH_DATE);

			UpdateProfileButton.Text = Lang.Get (LangKey.UPDATE_MY_ACCOUNT_INFORMATION);
			UpdateProfileButton.Clicked += (d, e) => Navigation.PushAsync(Container.Resolve<UpdateProfilePage>());

			ChangePasswordButton.Text = Lang.Get (LangKey.CHANGE_MY_PASSWORD);
			ChangePasswordButton.Clicked += (d, e) => Navigation.PushAsync (Container.Resolve<ChangePasswordPage> ());

			// Any order method at all shows the button, while zero hides it. Its click handler is
			// attached either way.
			if (_sessionService.Company.OrderMethods.Count > 0) {
				AddressButton.IsVisible = true;
			} else {
				AddressButton.IsVisible = false;
			}

			AddressButton.Text = Lang.Get (LangKey.MY_ADDRESSES);
			AddressButton.Clicked += (d, e) => Navigation.PushAsync (Container.Resolve<AddressesPage> (new ParameterOverride ("selectForCheckout", false)), true);

			LogoutButton.Text = Lang.Get (LangKey.LOGOUT_ACTION);
			LogoutButton.Clicked += (d, e) => {
				_messageDialog.Confirm (Lang.Get (LangKey.CONFIRMATION), Lang.Get (LangKey.LOGOUT_CONFIRMATION), Lang.Get (LangKey.YES), Lang.Get (LangKey.NO),
					() => {

						// Clearing both tokens and the profile signs out locally before the page
						// is popped. The cancel action is null, so answering no does nothing.
						_userService.CartToken = "";
						_userService.SessionToken = "";
						_userService.Profile = null;

						Navigation.PopAsync ();

					}, null);
			};
			DeleteAccountButton.Text = Lang.Get(LangKey.DELETE_ACCOUNT);
			DeleteAccountButton.Clicked += DeleteAccountButton_Clicked;
		}

		private void DeleteAccountButton_Clicked(object sender, EventArgs e)
		{
			Navigation.PushPopupAsync(Container.Resolve<DeleteAccountPopupPage>(), true);
		}
        

        private void LoadProfile ()
		{
			_waitingDialog.Show (this, Lang.Get (LangKey.LOADING_PROCESS));
			_shopService.GetProfile (HandleGetProfileCompleted);
		}

		private void HandleGetProfileCompleted (RestResponse<ProfileResponse> response)
		{
			// The completion callback may run off the UI thread, so every control update is
			// marshalled here.
			Device.BeginInvokeOnMainThread (() => {
				_waitingDialog.Hide ();

				// All three checks must pass: the transport completed, data is present, and
				// ErrorCode is 0. Otherwise response.Data, possibly null, goes to the error
				// display.
				if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0) {
					MainFlexLayout.IsVisible = true;

					// Stored before DisplayFields, which reads the profile back from the user
					// service.
					_userService.Profile = response.Data.Profile;

					DisplayFields ();
				} else {
					MainFlexLayout.IsVisible = false;

					_shopService.ShowErrorMessage (this, response.Data);
				}
			});
		}

		private void DisplayFields ()
		{
            if (_sessionService.Company.PointEnabled || _sessionService.Company.IsLoyaltyEnabled)
            {
                PointLayout.IsVisible = true;
            }
            else
            {
                PointLayout.IsVisible = false;
            }

			// Two decimals are always shown, so points of 12.5 display as "12.50".
			PointsLabel.Text = String.Format ("{0:0.00}", _userService.Profile.Points);
			FullNameLabel.Text = _userService.Profile.FullName;
			EmailLabel.Text = _userService.Profile.Email;
            // A phone code of 44 displays as "+44".
            CountryPhoneCodeLabel.Text = string.Format("+{0}", _sessionService.Company.Country.PhoneCode);
            MobileLabel.Text = _userService.Profile.Mobile;
			// A missing birth date yields null text.
			BirtDateLabel.Text = _userService.Profile.BirthDate?.ToShortDateString ();

		}

	
	}
}

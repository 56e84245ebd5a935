/*
 * Lets the user edit the full name, e-mail and mobile number of their profile. OnCreate resolves
 * the shop, user and dialog services from the container, builds the form hidden and then calls
 * LoadProfile. The form becomes visible only after the fetched profile is stored in the user
 * service and copied into the fields. The update button validates the fields in a fixed order,
 * stops at the first failure with a warning, and sends the edited values along with the stored
 * consents and birth date. Both service callbacks move to the UI thread, hide the waiting dialog,
 * and then either apply the returned profile or show the service's error message.
 */
using System;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;

namespace Magnet.Mobile.Droid
{
    [Activity]
    public class UpdateProfileScreen : BaseScreen
    {
        private IWaitingDialog _waitingDialog;
        private IMessageDialog _messageDialog;
        private ShopService _shopService;
        private IUserService _userService;

        private LinearLayout _mainLinearLayout;
        private EditText _fullNameEditText;
        private EditText _emailEditText;
        private TextView _countryPhoneCodeTextView;
        private EditText _mobileEditText;
        private Button _updateButton;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Services are resolved before LoadProfile, which uses the waiting dialog and the shop
            // service straight away.
            _shopService = Container.Resolve<ShopService>();
            _userService = Container.Resolve<IUserService>();
            _waitingDialog = Container.Resolve<IWaitingDialog>();
            _messageDialog = Container.Resolve<IMessageDialog>();

            Window.SetBackgroundDrawableResource(this.GetDrawableId("background"));
            SetContentView(Resource.Layout.update_profile_screen);
            ViewDidLoad();
            // This runs after the views are found, because its completion handler writes into
            // them.
            LoadProfile();
        }

        public void ViewDidLoad()
        {
            Title = Lang.Get(LangKey.UPDATE_MY_ACCOUNT_INFORMATION);
            InitializeViewControls();
        }

        private void InitializeViewControls()
        {
            _mainLinearLayout = FindViewById<LinearLayout>(Resource.Id.UpdateProfileMainLinearLayout);

            // The form stays hidden until a profile loads, so it cannot be seen or submitted while
            // still blank.
            _mainLinearLayout.Visibility = ViewStates.Gone;
            _fullNameEditText = FindViewById<EditText>(Resource.Id.UpdateProfileFullNameEditText);
            _fullNameEditText.Hint = Lang.Get(LangKey.FULL_NAME);
            _emailEditText = FindViewById<EditText>(Resource.Id.UpdateProfileEmailEditText);
            _emailEditText.Hint = Lang.Get(LangKey.EMAIL);
            _countryPhoneCodeTextView = FindViewById<TextView>(Resource.Id.UpdateProfileCountryPhoneCodeTextView);
            // The prefix is built from the company's country, so a PhoneCode of 44 shows "+44".
            _countryPhoneCodeTextView.Text = String.Format("+{0}", SessionService.Company.Country.PhoneCode);
            _mobileEditText = FindViewById<EditText>(Resource.Id.UpdateProfileMobileEditText);
            _mobileEditText.Hint = Lang.Get(LangKey.MOBILE_NUMBER);
            _updateButton = FindViewById<Button>(Resource.Id.UpdateProfileUpdateButton);
            _updateButton.Text = Lang.Get(LangKey.UPDATE_ACTION);
            // Every click goes through validation before any request is sent.
            _updateButton.Click += (a, c) =>
            {
                UpdateProfile();
            };
        }

        private void LoadProfile()
        {
            _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
            // The waiting dialog stays up until HandleGetProfileCompleted runs and hides it.
            _shopService.GetProfile(HandleGetProfileCompleted);
        }

        private void DisplayFields()
        {
            // This reads the profile that HandleGetProfileCompleted stored, so it must run only
            // after that assignment.
            _fullNameEditText.Text = _userService.Profile.FullName;
            _emailEditText.Text = _userService.Profile.Email;
            _mobileEditText.Text = _userService.Profile.Mobile;
        }

        private void UpdateProfile()
        {
            if (FieldsAreValid())
            {
                _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
                // The consents and the birth date are sent as the loaded profile holds them, so only
                // the name, e-mail and mobile change.
                _shopService.UpdateProfile(_fullNameEditText.Text, _emailEditText.Text, _mobileEditText.Text,
                    _userService.Profile.IsEmailMarketingAllowed, _userService.Profile.IsSmsMarketingAllowed, _userService.Profile.BirthDate,
                    HandleUpdateProfileCompleted);
            }
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, so only one warning is shown;
        /// a blank name with a bad e-mail reports only the name.
        /// </summary>
        protected bool FieldsAreValid()
        {
            // A name made only of spaces counts as missing, so "   " gets the required-field
            // warning, not the invalid-name one.
            if (String.IsNullOrWhiteSpace(_fullNameEditText.Text))
            {
                _messageDialog.Show(this, Lang.Get(LangKey.WARNING), String.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.FULL_NAME)), Lang.Get(LangKey.OK));
                return false;
            }

            if (!ValidationHelper.IsValidFullName(_fullNameEditText.Text))
            {
                _messageDialog.Show(this, Lang.Get(LangKey.WARNING), Lang.Get(LangKey.FULLNAME_IS_NOT_VALID), Lang.Get(LangKey.OK));
                return false;
            }

            if (String.IsNullOrWhiteSpace(_emailEditText.Text))
            {
                _messageDialog.Show(this, Lang.Get(LangKey.WARNING), String.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.EMAIL)), Lang.Get(LangKey.OK));
                return false;
            }

            if (!ValidationHelper.IsValidEmail(_emailEditText.Text))
            {
                _messageDialog.Show(this, Lang.Get(LangKey.WARNING), Lang.Get(LangKey.EMAIL_IS_NOT_VALID), Lang.Get(LangKey.OK));
                return false;
            }

            // This check, unlike those for the name and e-mail, rejects only null or empty text,
            // so a mobile number of spaces goes on to the pattern check.
            if (String.IsNullOrEmpty(_mobileEditText.Text))
            {
                _messageDialog.Show(this, Lang.Get(LangKey.WARNING), String.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.MOBILE_NUMBER)), Lang.Get(LangKey.OK));
                return false;
            }

            // The number is matched against the mobile pattern of the session company's country.
            if (!String.IsNullOrEmpty(_mobileEditText.Text) && !ValidationHelper.IsValidMobileNumber(SessionService.Company.Country.MobileRegEx, _mobileEditText.Text))
            {
                _messageDialog.Show(this, Lang.Get(LangKey.WARNING), Lang.Get(LangKey.MOBILE_IS_NOT_VALID), Lang.Get(LangKey.OK));
                return false;
            }

            return true;
        }

        private void HandleGetProfileCompleted(RestResponse<ProfileResponse> response)
        {
            // Every view and dialog change is posted to the UI thread, since Android views may
            // only be touched there.
            RunOnUiThread(() =>
            {
                _waitingDialog.Hide();

                // Success needs a completed response, a body and ErrorCode 0; any other
                // combination goes to the error branch.
                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    _mainLinearLayout.Visibility = ViewStates.Visible;
                    // The profile is stored before DisplayFields, which reads the values from the
                    // user service, not from the response.
                    _userService.Profile = response.Data.Profile;
                    DisplayFields();
                }
                else
                {
                    // On failure the form stays out of sight, so nothing can be submitted without
                    // a loaded profile.
                    _mainLinearLayout.Visibility = ViewStates.Invisible;
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }

        private void HandleUpdateProfileCompleted(RestResponse<ProfileResponse> response)
        {
            RunOnUiThread(() =>
            {
                _waitingDialog.Hide();

                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    // The returned profile replaces the stored one, so later reads from the user
                    // service see the saved values.
                    _userService.Profile = response.Data.Profile;
                    // The screen closes only when the user dismisses the confirmation.
                    _messageDialog.Show(this, Lang.Get(LangKey.INFORMATION), Lang.Get(LangKey.ACCOUNT_UPDATED), Lang.Get(LangKey.OK), () =>
                    {
                        Finish();
                    });
                }
                else
                {
                    // On failure the screen stays open with the user's edits in place, so they can
                    // correct them and send again.
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }
    }
}

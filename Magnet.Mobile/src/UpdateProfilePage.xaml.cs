/*
 * Shows the signed-in user's account details in a form, lets them change the details, and sends
 * the changes back through the shop service. Each time the page appears it fetches the profile,
 * and the callback fills the form from it. The update button validates the fields, then sends them
 * along with three page fields (the two marketing flags and the birth date). Those page fields
 * hold the form's state because the checkboxes are plain images. Both request callbacks switch to
 * the main thread and hide the waiting dialog. They store the returned profile in the user
 * service, which the birth-date tap handler also reads.
 */
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UpdateProfilePage : ContentPage
    {
        IWaitingDialog _waitingDialog;
        IMessageDialog _messageDialog;
        ShopService _shopService;
        CompanyService _companyService;
        IUserService _userService;
        ISessionService _sessionService;
        /// <summary>
        /// These flags are the only record of the checkbox state, since the checkbox images carry
        /// no value. DisplayFields overwrites them on every load.
        /// </summary>
        bool _isEmailMarketingAllowed = false;
        bool _isSmsMarketingAllowed = false;
        /// <summary>
        /// Null means no birth date, and it is sent as null when the user never picks a date.
        /// </summary>
        DateTime? _birthDate = null;

        public UpdateProfilePage
        (
            IWaitingDialog waitingDialog,
            IMessageDialog messageDialog,
            ShopService shopService,
            CompanyService companyService,
            IUserService userService,
            ISessionService sessionService
        )
        {
            InitializeComponent();
            _waitingDialog = waitingDialog;
            _messageDialog = messageDialog;
            _shopService = shopService;
            _companyService = companyService;
            _userService = userService;
            _sessionService = sessionService;

            // Labels and handlers are wired once here. The field values are filled later, each
            // time the page appears.
            InitializeViewControls();
        }

        void InitializeViewControls()
        {
            Title = Lang.Get(LangKey.UPDATE_MY_ACCOUNT_INFORMATION);
            // The form stays hidden until the profile loads, so the user never edits or submits
            // blank fields.
            MainFlexLayout.IsVisible = false;

            FullNameLabel.Text = Lang.Get(LangKey.FULL_NAME);
            EmailLabel.Text = Lang.Get(LangKey.EMAIL);

            // A country phone code of 44 is shown as "+44".
            CountryPhoneCodeLabel.Text = string.Format("+{0}", _sessionService.Company.Country.PhoneCode);
            MobileLabel.Text = Lang.Get(LangKey.MOBILE_NUMBER);

            EmailMarketingLabel.Text = Lang.Get(LangKey.IS_EMAIL_MARKETING_ALLOWED);
            EmailMarketingStackLayout.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    // The flag is flipped first and the image is redrawn from it, so the flag
                    // stays the source of truth.
                    _isEmailMarketingAllowed = !_isEmailMarketingAllowed;
                    ChangeNotificationValue(_isEmailMarketingAllowed, EmailMarketingCheckBox);
                })
            });

            BirthDateTitleLabel.Text = Lang.Get(LangKey.BIRTH_DATE) + " (" + Lang.Get(LangKey.OPTIONAL) + ")";
            BirthDateLayout.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    // The picker opens only while the stored profile has no birth date. Once the
                    // server holds one, tapping does nothing, so a date can be added here but not
                    // changed.
                    if (_userService.Profile.BirthDate == null)
                    {
                        BirthDatePicker.Focus();
                    }
                })
            });
            // The default is set before the DateSelected handler is attached, so this starting
            // date is not recorded in _birthDate until the user actually picks a date.
            BirthDatePicker.Date = DateTime.Now.AddYears(-18);
            BirthDatePicker.DateSelected += (s, e) =>
            {
                _birthDate = e.NewDate;
                BirthDateLabel.Text = e.NewDate.ToShortDateString();
            };

            SmsMarketingLabel.Text = Lang.Get(LangKey.IS_SMS_MARKETING_ALLOWED);
            SmsMarketingStackLayout.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    _isSmsMarketingAllowed = !_isSmsMarketingAllowed;
                    ChangeNotificationValue(_isSmsMarketingAllowed, SmsMarketingCheckBox);
                })
            });

            UpdateButton.Text = Lang.Get(LangKey.UPDATE_ACTION);
            UpdateButton.Clicked += (d, e) =>
            {
                UpdateProfile();
            };
        }

        protected override void OnAppearing()
        {
            // The profile is fetched on every appearance, so returning to this page replaces any
            // unsaved edits with the server's values.
            LoadProfile();
            base.OnAppearing();
        }

        private void LoadProfile()
        {
            _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
            // The waiting dialog shown above is hidden in HandleGetProfileCompleted, whether the
            // request succeeds or fails.
            _shopService.GetProfile(HandleGetProfileCompleted);
        }

        private void DisplayFields()
        {
            FullNameEntry.Text = _userService.Profile.FullName;
            EmailEntry.Text = _userService.Profile.Email;
            MobileEntry.Text = _userService.Profile.Mobile;

            _isEmailMarketingAllowed = _userService.Profile.IsEmailMarketingAllowed;
            ChangeNotificationValue(_isEmailMarketingAllowed, EmailMarketingCheckBox);

            _birthDate = _userService.Profile.BirthDate;
            // With no birth date, the label keeps whatever text it already has.
            if (_birthDate != null)
            {
                BirthDateLabel.Text = _birthDate.Value.ToShortDateString();
            }

            _isSmsMarketingAllowed = _userService.Profile.IsSmsMarketingAllowed;
            ChangeNotificationValue(_isSmsMarketingAllowed, SmsMarketingCheckBox);
        }

        void ChangeNotificationValue(bool isSelected, Image checkbox)
        {
            if (isSelected)
            {
                checkbox.Source = ImageSource.FromResource("Magnet.Mobile.Images.checkboxchecked.png");
            }
            else
            {
                checkbox.Source = ImageSource.FromResource("Magnet.Mobile.Images.checkboxnull.png");
            }
        }

        private void UpdateProfile()
        {
            // When validation fails, FieldsAreValid has already shown the warning and nothing is
            // sent.
            if (FieldsAreValid())
            {
                _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
                // The entries' text is sent as typed. The waiting dialog is closed in
                // HandleUpdateProfileCompleted.
                _shopService.UpdateProfile(FullNameEntry.Text, EmailEntry.Text, MobileEntry.Text, _isEmailMarketingAllowed, _isSmsMarketingAllowed, _birthDate, HandleUpdateProfileCompleted);
            }
        }

        /// <summary>
        /// The checks run in order and stop at the first failure, so the user sees one warning at a
        /// time. The mobile check uses IsNullOrEmpty, so a mobile of only spaces passes the
        /// required test and can be rejected only by the country pattern.
        /// </summary>
        protected bool FieldsAreValid()
        {
            if (string.IsNullOrWhiteSpace(FullNameEntry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.FULL_NAME)), Lang.Get(LangKey.OK));
                return false;
            }
            else if (!ValidationHelper.IsValidFullName(FullNameEntry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.FULLNAME_IS_NOT_VALID), Lang.Get(LangKey.OK));
                return false;
            }
            else if (string.IsNullOrWhiteSpace(EmailEntry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.EMAIL)), Lang.Get(LangKey.OK));
                return false;
            }
            else if (!ValidationHelper.IsValidEmail(EmailEntry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.EMAIL_IS_NOT_VALID), Lang.Get(LangKey.OK));
                return false;
            }
            else if (string.IsNullOrEmpty(MobileEntry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.MOBILE_NUMBER)), Lang.Get(LangKey.OK));
                return false;
            }
            else if (!string.IsNullOrEmpty(MobileEntry.Text) && !string.IsNullOrEmpty(_sessionService.Company.Country.MobileRegEx) && !ValidationHelper.IsValidMobileNumber(_sessionService.Company.Country.MobileRegEx, MobileEntry.Text))
            {
                // This is reached only when the company's country has a non-empty pattern and the
                // number fails it. A country without a pattern accepts any non-empty mobile.
                _messageDialog.Show(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.MOBILE_IS_NOT_VALID), Lang.Get(LangKey.OK));
                return false;
            }
            return true;
        }

        #region Request Handlers

        private void HandleGetProfileCompleted(RestResponse<ProfileResponse> response)
        {
            // The callback touches controls and dialogs, so it runs on the main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                _waitingDialog.Hide();

                // Success needs a completed transport, a non-null body and an ErrorCode of 0.
                // Anything else goes to the error branch.
                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    MainFlexLayout.IsVisible = true;

                    // profile..
                    _userService.Profile = response.Data.Profile;

                    // display fields..
                    DisplayFields();
                }
                else
                {
                    // Keeping the form hidden after a failed load means no update can be started
                    // without a loaded profile.
                    MainFlexLayout.IsVisible = false;

                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }

        void HandleUpdateProfileCompleted(RestResponse<ProfileResponse> response)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                _waitingDialog.Hide();

                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    // Storing the returned profile lets the birth-date tap check see the date just
                    // saved.
                    _userService.Profile = response.Data.Profile;

                    _messageDialog.Show(Lang.Get(LangKey.INFORMATION), Lang.Get(LangKey.ACCOUNT_UPDATED), Lang.Get(LangKey.OK), new Action(() =>
                    {
                        // The page closes only after the user dismisses the confirmation.
                        Navigation.PopAsync();
                    }));
                }
                else
                {
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }

        #endregion

    }
}

/*
 * Builds and drives a registration form whose behaviour depends on one constructor flag. The
 * constructor stores the injected services and values, then wires every label, checkbox and button
 * once. Tapped checkboxes flip private booleans and swap their image, and the register button runs
 * validation before sending one of two shop-service requests. When _isMobile is false the form
 * collects a mobile number and password and calls Register. When it is true those fields are
 * hidden, and the mobile number and code passed to the constructor go to VerifyMobileRegister
 * instead. Both requests report back through HandleRegisterCompleted, which moves to the main
 * thread, stores the session on success and closes the modal page.
 */
using System;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Helpers;
using Magnet.Mobile.Services;
using Unity;
using Unity.Resolution;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegisterPage : ContentPage
    {
        /// <summary>
        /// Injected services; _sessionService.Company supplies the country phone code, the mobile
        /// regex and the policy list that shape which parts of the form appear and are checked.
        /// </summary>
        IWaitingDialog _waitingDialog;
        IMessageDialog _messageDialog;
        ShopService _shopService;
        CompanyService _companyService;
        IUserService _userService;
        ISessionService _sessionService;
        /// <summary>
        /// Stays null until the picker raises DateSelected, so the default date shown by the picker
        /// is never sent on its own.
        /// </summary>
        DateTime? _birthDate;
        /// <summary>
        /// Each checkbox flag starts false and is changed only by its tap handler, which toggles it
        /// and then redraws the matching image.
        /// </summary>
        bool _isPrivacyAccepted;
        bool _isTermsAccepted;
        bool _isEmailMarketingAllowed;
        bool _isSmsMarketingAllowed;
        /// <summary>
        /// _isMobile selects the verification flow; _mobile and _code are read only in that flow
        /// and are ignored otherwise.
        /// </summary>
        bool _isMobile;
        string _mobile;
        string _code;
        public RegisterPage(IWaitingDialog waitingDialog, IMessageDialog messageDialog, ShopService shopService, CompanyService companyService, IUserService userService, ISessionService sessionService, bool isMobile, string mobile, string code)
        {
            // Must run before InitializeViewControls so the XAML-named controls exist, and the
            // fields are assigned before it because that method reads _isMobile and
            // _sessionService.
            InitializeComponent();
            _waitingDialog = waitingDialog;
            _messageDialog = messageDialog;
            _shopService = shopService;
            _companyService = companyService;
            _userService = userService;
            _sessionService = sessionService;
            _isMobile = isMobile;
            _mobile = mobile;
            _code = code;
            InitializeViewControls();
        }

        void InitializeViewControls()
        {
            Title = Lang.Get(LangKey.REGISTER);
            // With the back button hidden, the verification flow is left only through this Cancel
            // item, which pops the modal page.
            if (_isMobile)
            {
                NavigationPage.SetHasBackButton(this, false);
                var cancelToolbarItem = new ToolbarItem();
                cancelToolbarItem.Text = Lang.Get(LangKey.CANCEL);
                cancelToolbarItem.Clicked += (sender, e) =>
                {
                    Navigation.PopModalAsync();
                };
                this.ToolbarItems.Add(cancelToolbarItem);
            }
            FullNameLabel.Text = Lang.Get(LangKey.FULL_NAME);
            FullNameEntry.Keyboard = Keyboard.Create(KeyboardFlags.CapitalizeWord);

            // Display only, built from the company's country; for example a PhoneCode of 44
            // renders as +44.
            CountryPhoneCodeLabel.Text = $"+{_sessionService.Company.Country.PhoneCode}";
            MobileLabel.Text = $"{Lang.Get(LangKey.MOBILE_NUMBER)} ({Lang.Get(LangKey.OPTIONAL)})";
            EmailLabel.Text = Lang.Get(LangKey.EMAIL);
            PasswordLabel.Text = Lang.Get(LangKey.PASSWORD);
            // Pairs with FieldsAreValid, which skips the mobile and password checks when _isMobile
            // is true, so hidden fields are never required.
            if (_isMobile)
            {
                PasswordFrame.IsVisible = false;
                MobileFrame.IsVisible = false;
            }
            BirthDateTitleLabel.Text = $"{Lang.Get(LangKey.BIRTH_DATE)} ({Lang.Get(LangKey.OPTIONAL)})";
            BirthDateLabel.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => { BirthDatePicker.Focus(); }) });
            // The default is set before DateSelected is subscribed, so it neither fills _birthDate
            // nor changes BirthDateLabel.
            BirthDatePicker.Date = DateTime.Now.AddYears(-18);
            BirthDatePicker.DateSelected += (s, e) =>
            {
                _birthDate = e.NewDate;
                BirthDateLabel.Text = e.NewDate.ToShortDateString();
            };
            TermsLabel.Text = Lang.Get(LangKey.ACCEPT_POLICY_TERMS);
            // The checkbox image toggles acceptance, while the label opens the policy text
            // instead; Unity's ParameterOverride fills PolicyPage's policyType constructor
            // argument.
            TermsCheckBox.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() =>
            {
                _isTermsAccepted = !_isTermsAccepted;
                UpdateCheckboxImage(_isTermsAccepted, TermsCheckBox);
            }) });
            TermsLabel.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() =>
            {
                Navigation.PushAsync(Container.Resolve<PolicyPage>(new ParameterOverride("policyType", DTO.PolicyType.TermsAndConditions)), true);
            })});
            // Visibility follows the company's policy list, and FieldsAreValid demands acceptance
            // only while this row is visible.
            TermsStackLayout.IsVisible = _sessionService.Company.Policies.Contains(DTO.PolicyType.TermsAndConditions);

            PrivacyLabel.Text = Lang.Get(LangKey.ACCEPT_POLICY_PRIVACY);
            PrivacyCheckBox.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() =>
            {
                _isPrivacyAccepted = !_isPrivacyAccepted;
                UpdateCheckboxImage(_isPrivacyAccepted, PrivacyCheckBox);
            })});
            PrivacyLabel.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() =>
            {
                Navigation.PushAsync(Container.Resolve<PolicyPage>(new ParameterOverride("policyType", DTO.PolicyType.Privacy)), true);
            })});
            PrivacyStackLayout.IsVisible = _sessionService.Company.Policies.Contains(DTO.PolicyType.Privacy);

            EmailMarketingLabel.Text = Lang.Get(LangKey.IS_EMAIL_MARKETING_ALLOWED);
            // For the marketing options the whole row is the tap target, unlike the policy rows
            // where label and checkbox do different things.
            EmailMarketingStackLayout.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() =>
            {
                _isEmailMarketingAllowed = !_isEmailMarketingAllowed;
                UpdateCheckboxImage(_isEmailMarketingAllowed, EmailMarketingCheckBox);
            })});

            SmsMarketingLabel.Text = Lang.Get(LangKey.IS_SMS_MARKETING_ALLOWED);
            SmsMarketingStackLayout.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() =>
            {
                _isSmsMarketingAllowed = !_isSmsMarketingAllowed;
                UpdateCheckboxImage(_isSmsMarketingAllowed, SmsMarketingCheckBox);
            })});

            RegisterButton.Text = Lang.Get(LangKey.REGISTER_ACTION);
            RegisterButton.Clicked += (d, e) =>
            {
                // Every click revalidates from scratch, so nothing is sent until all current field
                // values pass.
                Register();
            };
        }

        void Register()
        {
            // When validation fails, nothing is sent and no waiting dialog appears; FieldsAreValid
            // has already shown its own warning.
            if (FieldsAreValid())
            {
                // The dialog stays up until HandleRegisterCompleted hides it, on success or
                // failure alike.
                _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
                if (!_isMobile)
                {
                    // Platform is reduced to two values: anything other than iOS is sent as
                    // Android. Mobile is sent as typed, without the country prefix shown beside
                    // it.
                    _shopService.Register(_companyService.CompanyID,
                                          Xamarin.Essentials.DeviceInfo.Platform == DevicePlatform.iOS ? DTO.DeviceType.iPhone : DTO.DeviceType.Android,
                                          _userService.DeviceToken,
                                          FullNameEntry.Text,
                                          MobileEntry.Text,
                                          EmailEntry.Text,
                                          _birthDate,
                                          PasswordEntry.Text,
                                          _isEmailMarketingAllowed,
                                          _isSmsMarketingAllowed,
                                          HandleRegisterCompleted);
                }
                else
                {
                    // The mobile number and code come from the constructor rather than the form,
                    // and no password is sent in this flow.
                    _shopService.VerifyMobileRegister(_companyService.CompanyID,
                                          _mobile,
                                          _code,
                                          Xamarin.Essentials.DeviceInfo.Platform == DevicePlatform.iOS ? DTO.DeviceType.iPhone : DTO.DeviceType.Android,
                                          _userService.DeviceToken,
                                          FullNameEntry.Text,
                                          EmailEntry.Text,
                                          _birthDate,
                                          _isEmailMarketingAllowed,
                                          _isSmsMarketingAllowed,
                                          HandleRegisterCompleted);
                }
            }
        }

        /// <summary>
        /// Only the image source changes; callers toggle the flag first and pass it in, so the
        /// picture matches the stored state.
        /// </summary>
        void UpdateCheckboxImage(bool isSelected, Image checkbox)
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

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, whose message is the only one
        /// shown; true is returned only when every check that applies passes.
        /// </summary>
        protected bool FieldsAreValid()
        {
            bool result = false;
            if (String.IsNullOrWhiteSpace(FullNameEntry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), String.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.FULL_NAME)), Lang.Get(LangKey.OK));
            }
            else if (!ValidationHelper.IsValidFullName(FullNameEntry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.FULLNAME_IS_NOT_VALID), Lang.Get(LangKey.OK));
            }
            else if (!_isMobile && !String.IsNullOrEmpty(MobileEntry.Text) && !String.IsNullOrEmpty(_sessionService.Company.Country.MobileRegEx) && !ValidationHelper.IsValidMobileNumber(_sessionService.Company.Country.MobileRegEx, MobileEntry.Text))
            {
                // Reached only outside the verification flow when a mobile number was typed and
                // the country defines a regex; an empty entry or an empty regex skips the check,
                // because the mobile number is optional.
                _messageDialog.Show(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.MOBILE_IS_NOT_VALID), Lang.Get(LangKey.OK));
            }
            else if (String.IsNullOrWhiteSpace(EmailEntry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), String.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.EMAIL)), Lang.Get(LangKey.OK));
            }
            else if (!ValidationHelper.IsValidEmail(EmailEntry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.EMAIL_IS_NOT_VALID), Lang.Get(LangKey.OK));
            }
            else if (!_isMobile && String.IsNullOrWhiteSpace(PasswordEntry.Text))
            {
                // A password is required only when _isMobile is false, matching the password frame
                // hidden in the other flow.
                _messageDialog.Show(Lang.Get(LangKey.WARNING), String.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.PASSWORD)), Lang.Get(LangKey.OK));
            }
            else if (TermsStackLayout.IsVisible && !_isTermsAccepted)
            {
                // Policy checks come last, so a user missing both acceptances sees the terms
                // warning first and the privacy warning only after accepting the terms.
                _messageDialog.Show(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.ACCEPT_POLICY_TERMS_WARNING), Lang.Get(LangKey.OK));
            }
            else if (PrivacyStackLayout.IsVisible && !_isPrivacyAccepted)
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.ACCEPT_POLICY_PRIVACY_WARNING), Lang.Get(LangKey.OK));
            }
            else
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Serves as the callback for both requests and may run off the UI thread, so all dialog
        /// and navigation work is posted to the main thread.
        /// </summary>
        void HandleRegisterCompleted(RestResponse<RegisterResponse> response)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                _waitingDialog.Hide();
                // Success needs a completed response, non-null Data and an ErrorCode of 0; every
                // other combination is passed to ShowErrorMessage together with whatever Data came
                // back, which may be null.
                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    // The session is stored only when CustomerStatus is 1. An account that waits
                    // for its activation is told where its code was sent, and the page closes.
                    if (response.Data.CustomerStatus == 1)
                    {
                        // The token and profile are stored before the message is shown, so they
                        // are already set even if the dialog is never dismissed.
                        _userService.SessionToken = response.Data.SessionToken;
                        _userService.Profile = response.Data.Profile;
                        _messageDialog.Show(Lang.Get(LangKey.INFORMATION), Lang.Get(LangKey.ACCOUNT_ACTIVATED), Lang.Get(LangKey.OK), () =>
                        {
                            Navigation.PopModalAsync();
                        });
                    }
                    else
                    {
                        // Only the SMS-waiting status selects the SMS hint; any other status that
                        // is not 1 gets the email hint.
                        var hint = response.Data.CustomerStatus == (byte)CustomerStatus.WaitingForSmsActivation ? LangKey.ACTIVATION_SMS_HINT : LangKey.ACTIVATION_EMAIL_HINT;
                        _messageDialog.Show(Lang.Get(LangKey.INFORMATION), Lang.Get(hint), Lang.Get(LangKey.OK), () => Navigation.PopModalAsync());
                    }
                }
                else
                {
                    // The waiting dialog is already hidden here, and the page stays open, so the
                    // user can correct the form and register again.
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }
    }
}

/*
 * Collects a mobile number on a login page, checks it, and asks the shop service to start
 * verification for the current company. The constructor stores the injected services before
 * building controls, because InitializeViewControls reads the session company's country. Clicking
 * Next validates the number, shows a waiting dialog and calls VerifyMobileStart with a callback.
 * The callback hides the dialog, then either pushes a VerifyMobilePage built with the entered
 * number or shows the service's error message.
 */
using System;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;
using Unity.Resolution;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StartMobilePage : ContentPage
    {
        private IWaitingDialog _waitingDialog;
        private IMessageDialog _messageDialog;
        private ShopService _shopService;
        private CompanyService _companyService;
        private IUserService _userService;
        private ISessionService _sessionService;

        public StartMobilePage(IWaitingDialog waitingDialog, IMessageDialog messageDialog, ShopService shopService,
            CompanyService companyService, IUserService userService, ISessionService sessionService)
        {
            InitializeComponent();

            _waitingDialog = waitingDialog;
            _messageDialog = messageDialog;
            _shopService = shopService;
            _companyService = companyService;
            _userService = userService;
            _sessionService = sessionService;

            // Must run after the fields are assigned, since it dereferences
            // _sessionService.Company.Country.
            InitializeViewControls();
        }

        void InitializeViewControls()
        {
            Title = Lang.Get(LangKey.LOGIN);

            var cancel = new ToolbarItem() { Text = Lang.Get(LangKey.CANCEL) };
            cancel.Clicked += (sender, e) => { Navigation.PopModalAsync(); };
            ToolbarItems.Add(cancel);

            StartMobileInformationLabel.Text = Lang.Get(LangKey.START_MOBILE_INFO);

            MobileLabel.Text = Lang.Get(LangKey.MOBILE_NUMBER);
            // A PhoneCode of 44 is shown as "+44".
            CountryPhoneCodeLabel.Text = "+" + _sessionService.Company.Country.PhoneCode;

            NextButton.Text = Lang.Get(LangKey.NEXT);
            NextButton.Clicked += (d, e) =>
            {
                StartMobileVerify();
            };
        }

        void StartMobileVerify()
        {
            if (FieldsAreValid())
            {
                _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));

                _shopService.VerifyMobileStart(_companyService.CompanyID, MobileEntry.Text, HandleVerifyMobileStartCompleted);
            }
        }

        protected bool FieldsAreValid()
        {
            if (String.IsNullOrWhiteSpace(MobileEntry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), String.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.MOBILE_NUMBER)), Lang.Get(LangKey.OK));
                return false;
            }

            // The pattern check runs only when the country defines one; a null or empty pattern
            // accepts any non-blank text.
            if (!String.IsNullOrEmpty(_sessionService.Company.Country.MobileRegEx) && !ValidationHelper.IsValidMobileNumber(_sessionService.Company.Country.MobileRegEx, MobileEntry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.PHONE_IS_NOT_VALID), Lang.Get(LangKey.OK));
                return false;
            }

            return true;
        }

        void HandleVerifyMobileStartCompleted(RestResponse<BaseResponse> response)
        {
            // Hiding the dialog and navigating are UI work, so they are queued onto the main
            // thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                _waitingDialog.Hide();

                // Success needs a completed call, a body and ErrorCode 0; a null Data or any
                // nonzero code goes to the else branch.
                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    // The override fills the constructor argument named "mobile" with the raw
                    // entry text, without the country prefix.
                    Navigation.PushAsync(Container.Resolve<VerifyMobilePage>(new ParameterOverride("mobile", MobileEntry.Text)));
                }
                else
                {
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Runs on every appearance, including a return from the verify page.
            MobileEntry.Focus();
        }
    }
}

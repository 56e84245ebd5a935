/*
 * Verifies a mobile number by sending the code the user types, with the company ID and number, to
 * the shop service, then acts on the reply. A tap on the button validates the entry, shows a
 * waiting dialog and starts an asynchronous check whose callback returns to the main thread. A
 * successful reply without a session token pushes the registration page with the number and code.
 * One with a token stores it and the profile in the user service and closes the modal.
 */
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;
using Unity.Resolution;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VerifyMobilePage : ContentPage
    {
        private IWaitingDialog _waitingDialog;
        private IMessageDialog _messageDialog;

        private ShopService _shopService;
        private CompanyService _companyService;
        private IUserService _userService;
        private ISessionService _sessionService;

        private string _mobile;

        public VerifyMobilePage(IWaitingDialog waitingDialog, IMessageDialog messageDialog, ShopService shopService, CompanyService companyService, IUserService userService, ISessionService sessionService, string mobile)
        {
            InitializeComponent();

            _waitingDialog = waitingDialog;
            _messageDialog = messageDialog;

            _shopService = shopService;
            _companyService = companyService;
            _userService = userService;
            _sessionService = sessionService;

            _mobile = mobile;

            InitializeViewControls();
        }

        private void InitializeViewControls()
        {
            Title = Lang.Get(LangKey.VERIFY);

            VerifyMobileInformationLabel.Text = Lang.Get(LangKey.VERIFY_MOBILE_INFO);

            VerificationCodeLabel.Text = Lang.Get(LangKey.VERIFICATION_CODE);

            VerifyButton.Text = Lang.Get(LangKey.VERIFY);
            VerifyButton.Clicked += (sender, e) =>
            {
                Verify();
            };
        }

        private void Verify()
        {
            if (FieldsAreValid())
            {
                _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));

                _shopService.VerifyMobileCheck(_companyService.CompanyID, _mobile, VerificationCodeEntry.Text, HandleVerifyMobileCheckCompleted);
            }
        }

        private void HandleVerifyMobileCheckCompleted(RestResponse<BaseResponse<VerifyMobileDTO>> response)
        {
            // The dialog and navigation calls touch the UI, so the callback's work is queued onto
            // the main thread.
            Device.BeginInvokeOnMainThread(() =>
           {
               _waitingDialog.Hide();

               // Success needs a completed transport, a non-null body and error code zero.
               // Anything else goes to the error message, including a failed request with null
               // data.
               if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
               {
                   // A null payload or an empty token counts as no session, so the user is sent to
                   // register.
                   if(response.Data.Data == null || string.IsNullOrEmpty(response.Data.Data.SessionToken))
                   {
                       // The code is read from the entry when the reply arrives, not when the
                       // request was sent.
                       Navigation.PushAsync(Container.Resolve<RegisterPage>(new ParameterOverride("isMobile", true), new ParameterOverride("mobile", _mobile), new ParameterOverride("code", VerificationCodeEntry.Text)), true);
                   }
                   else
                   {
                       _userService.SessionToken = response.Data.Data.SessionToken;
                       _userService.Profile = response.Data.Data.Profile;

                       // PopModalAsync closes the top modal page after the session is stored.
                       Navigation.PopModalAsync();
                   }
               }
               else
               {
                   _shopService.ShowErrorMessage(this, response.Data);
               }
           });
        }

        protected bool FieldsAreValid()
        {
            // Whitespace-only input counts as empty, so the warning shows and no request is sent.
            if (string.IsNullOrWhiteSpace(VerificationCodeEntry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.VERIFICATION_CODE)), Lang.Get(LangKey.OK));

                return false;
            }

            return true;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Focus is set every time the page appears, not only on first display.
            VerificationCodeEntry.Focus();
        }
    }
}

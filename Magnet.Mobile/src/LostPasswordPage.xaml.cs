/*
 * Lets a user request a lost-password code by email. The constructor stores the injected services,
 * then sets localized texts and hooks the request button. A click validates the email field, shows
 * a waiting dialog and asks the shop service to send a LostPassword validation code for the
 * current company. The callback hides the dialog, then either opens ResetPasswordPage for that
 * email or shows the service's error message.
 */
using Magnet.Mobile;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;
using Unity;
using Unity.Resolution;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LostPasswordPage : ContentPage
    {
        #region Data
        
        private IWaitingDialog _waitingDialog;
        private IMessageDialog _messageDialog;
        private ShopService _shopService;
        private CompanyService _companyService;
        private IUserService _userService;
        private ISessionService _sessionService;
        #endregion

        #region Initialize Page
        
        public LostPasswordPage(
            IWaitingDialog waitingDialog,
            IMessageDialog messageDialog,
            ShopService shopService,
            CompanyService companyService,
            IUserService userService,
            ISessionService sessionService)
        {
            InitializeComponent();

            _waitingDialog = waitingDialog;
            _messageDialog = messageDialog;
            _shopService = shopService;
            _companyService = companyService;
            _userService = userService;
            _sessionService = sessionService;

            // Runs after InitializeComponent because it sets properties on the controls that the
            // XAML creates.
            InitializeViewControls();
        }
        private void InitializeViewControls()
        {
            Title = Lang.Get(LangKey.LOST_MY_PASSWORD);

            EmailLabel.Text = Lang.Get(LangKey.EMAIL);
         
            RequestButton.Text = Lang.Get(LangKey.REQUEST_PASSWORD);
            RequestButton.Clicked += (d, e) => RequestPassword();
        }
        #endregion

        #region Password Request

        private void RequestPassword()
        {
            // On invalid input FieldsAreValid has already shown a warning, so no request is sent
            // and no waiting dialog appears.
            if( FieldsAreValid() )
            {
                _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));

                // The waiting dialog stays up until HandleSendValidationCodeCompleted hides it.
                _shopService.SendEmailValidationCode(_companyService.CompanyID,
                    EmailValidationType.LostPassword,
                    EmailEntry.Text,
                    HandleSendValidationCodeCompleted );

            }
        }
        /// <summary>
        /// Stops at the first failure and shows one warning; for example, "   " gets the
        /// required-field message, not the invalid-email one.
        /// </summary>
        protected bool FieldsAreValid()
        {
            if( string.IsNullOrWhiteSpace(EmailEntry.Text) )
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING),
                    string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.EMAIL)),
                    Lang.Get(LangKey.OK));
                return false;
            }
            else if( !ValidationHelper.IsValidEmail(EmailEntry.Text) )
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING),
                    Lang.Get(LangKey.EMAIL_IS_NOT_VALID),
                    Lang.Get(LangKey.OK));
                return false;
            }

            return true;
        }
        private void HandleSendValidationCodeCompleted (RestResponse<BaseResponse> response)
        {
            // Dialog and navigation work is queued onto the main thread because they change the
            // UI.
            Device.BeginInvokeOnMainThread( () => {
                _waitingDialog.Hide();

                // Success needs a completed transport, non-null data and ErrorCode 0; any other
                // case, including null data, goes to the error path.
                if( response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0 )
                {
                    // Reads EmailEntry.Text when the callback runs and passes it to
                    // ResetPasswordPage through the constructor parameter named "email".
                    Navigation.PushAsync( Container.Resolve<ResetPasswordPage>(new ParameterOverride("email", EmailEntry.Text)) );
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

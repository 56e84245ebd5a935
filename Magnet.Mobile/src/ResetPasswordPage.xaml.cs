/*
 * Lets a user set a new password for an email address passed in at construction, using a code and
 * the new password typed twice. The constructor stores the services, localizes the title and
 * labels, and wires the button to ResetPassword. A click runs the field checks, then shows a
 * waiting dialog and calls the shop service with the company ID, email, code and password. The
 * completion callback hides that dialog and either confirms success and returns to the navigation
 * root, or passes the response data to the shop service's error display.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Magnet.Mobile.Services;
using Magnet.Mobile.DTO;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResetPasswordPage : ContentPage
    {
        #region Services & Sessions

        private IWaitingDialog _waitingDialog;
        private IMessageDialog _messageDialog;
        private ShopService _shopService;
        private CompanyService _companyService;
        private IUserService _userService;
        private ISessionService _sessionService;

        #endregion

        /// <summary>
        /// The address the reset request is sent for; this page has no field to edit it.
        /// </summary>
        private string _email;

        public ResetPasswordPage(IWaitingDialog waitingDialog, IMessageDialog messageDialog, ShopService shopService, CompanyService companyService, IUserService userService, ISessionService sessionService, string email)
        {
            InitializeComponent();

            this._waitingDialog = waitingDialog;
            this._messageDialog = messageDialog;
            this._shopService = shopService;
            this._companyService = companyService;
            this._userService = userService;
            this._sessionService = sessionService;
            this._email = email;

            Title = Lang.Get(LangKey.RESET_PASSWORD);

            InitializeViewControls();
        }

        void InitializeViewControls()
        {
            InformationLabel.Text = Lang.Get(LangKey.ACTIVATION_EMAIL_HINT);

            ActivationCodeLabel.Text = Lang.Get(LangKey.CODE);
            PasswordLabel.Text = Lang.Get(LangKey.PASSWORD);
            ConfirmPasswordLabel.Text = Lang.Get(LangKey.PASSWORD_CONFIRMATION);

            ResetButton.Text = Lang.Get(LangKey.RESET_PASSWORD);
            ResetButton.Clicked += (d, e) => ResetPassword();
        }

        void ResetPassword()
        {
            if (FieldsAreValid())
            {
                _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
                // The third argument is passed as null; the callback runs when the request
                // finishes and must hide the waiting dialog shown above.
                _shopService.ResetPassword(_companyService.CompanyID, _email, null, ActivationCodeEntry.Text, PasswordEntry.Text, HandleResetPasswordCompleted);
            }            
        }

        /// <summary>
        /// Checks stop at the first failure, so only one warning appears per click: code, then
        /// password, then confirmation, then whether they match.
        /// </summary>
        protected bool FieldsAreValid()
        {
            if (string.IsNullOrWhiteSpace(ActivationCodeEntry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.CODE)), Lang.Get(LangKey.OK));
                return false;
            }

            if (string.IsNullOrWhiteSpace(PasswordEntry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.PASSWORD)), Lang.Get(LangKey.OK));
                return false;
            }

            if (string.IsNullOrWhiteSpace(ConfirmPasswordEntry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.PASSWORD_CONFIRMATION)), Lang.Get(LangKey.OK));
                return false;
            }

            // String != is an ordinal, case-sensitive comparison, so "Secret1" and "secret1" are
            // rejected as a mismatch.
            if (PasswordEntry.Text != ConfirmPasswordEntry.Text)
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.PASSWORDS_DOES_NOT_MATCH), Lang.Get(LangKey.OK));
                return false;
            }

            return true;
        }

        void HandleResetPasswordCompleted(RestResponse<BaseResponse> response)
        {
            // The callback is marshaled to the main thread before it hides dialogs or navigates.
            Device.BeginInvokeOnMainThread(() =>
            {
                _waitingDialog.Hide();

                // Success needs all three conditions: the request completed, a body came back, and
                // its ErrorCode is 0.
                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    _messageDialog.Show(Lang.Get(LangKey.INFORMATION), Lang.Get(LangKey.PASSWORD_CHANGED), Lang.Get(LangKey.OK), 
                        () => 
                        {
                            // Runs only after the user dismisses the confirmation.
                            Navigation.PopToRootAsync();
                        });                   
                }
                else _shopService.ShowErrorMessage(this, response.Data);
            });
        }
    }
}

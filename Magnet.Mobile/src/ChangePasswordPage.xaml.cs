/*
 * Lets the user change their password from a form with three entries. The constructor stores the
 * dialogs and services, sets the localized label and button text, and wires the button to
 * ChangePassword. That method validates the entries with FieldsAreValid, shows a busy dialog and
 * passes the request to the shop service, with HandleChangePasswordCompleted as the callback. The
 * callback hides the busy dialog on the main thread, then either confirms and closes the page or
 * has the shop service show the error.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangePasswordPage : ContentPage
    {
        #region Fields

        private IWaitingDialog _waitingDialog;
        private IMessageDialog _messageDialog;
        private ShopService _shopService;
        private CompanyService _companyService;
        private IUserService _userService;
        private ISessionService _sessionService;

        #endregion

        #region Constructors

        /// <summary>
        /// InitializeComponent must run first so the named XAML controls exist before
        /// InitializeViewControls sets their text and click handler.
        /// </summary>
        public ChangePasswordPage(IWaitingDialog waitingDialog,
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

            Title = Lang.Get(LangKey.CHANGE_MY_PASSWORD);

            InitializeViewControls();
        }

        #endregion

        #region Other Factors

        private void InitializeViewControls()
        {
            PasswordLabel.Text = Lang.Get(LangKey.PASSWORD);
            NewPasswordLabel.Text = Lang.Get(LangKey.NEW_PASSWORD);
            ConfirmNewPasswordLabel.Text = Lang.Get(LangKey.NEW_PASSWORD_CONFIRMATION);
            ChangeButton.Text = Lang.Get(LangKey.CHANGE_ACTION);

            // The click arguments are ignored, and every click goes through validation before any
            // request is made.
            ChangeButton.Clicked += (d, e) => {
                ChangePassword();
            };
        }

        /// <summary>
        /// When validation fails, FieldsAreValid has already shown the warning, so nothing more
        /// happens here.
        /// </summary>
        private void ChangePassword()
        {
            if (FieldsAreValid())
            {
                _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
                // The confirmation text is sent as the new password; after validation it equals
                // NewPasswordEntry.Text. The outcome arrives through the callback rather than as a
                // return value.
                _shopService.ChangePassword(PasswordEntry.Text, ConfirmNewPasswordEntry.Text,
                   HandleChangePasswordCompleted);
            }
        }

        /// <summary>
        /// Checks run in order and stop at the first problem, so each attempt shows one warning at
        /// most, and whitespace-only input counts as empty. For example, a blank current password
        /// with mismatched new ones reports only the missing password.
        /// </summary>
        protected bool FieldsAreValid()
        {
            if (string.IsNullOrWhiteSpace(PasswordEntry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.PASSWORD)), Lang.Get(LangKey.OK));
                return false;
            }

            if (string.IsNullOrWhiteSpace(NewPasswordEntry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.NEW_PASSWORD)), Lang.Get(LangKey.OK));
                return false;
            }

            if (string.IsNullOrWhiteSpace(ConfirmNewPasswordEntry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.NEW_PASSWORD_CONFIRMATION)), Lang.Get(LangKey.OK));
                return false;
            }

            // String inequality is ordinal, so differences in case or trailing spaces count as a
            // mismatch.
            if(NewPasswordEntry.Text !=  ConfirmNewPasswordEntry.Text)
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.PASSWORDS_DOES_NOT_MATCH), Lang.Get(LangKey.OK));
                return false;
            }

            return true;
        }

        /// <summary>
        /// The body is posted to the main thread because it touches dialogs and navigation.
        /// </summary>
        private void HandleChangePasswordCompleted(RestResponse<BaseResponse> response)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                _waitingDialog.Hide();
                // Success requires all three conditions: the request completed, a body is present
                // and ErrorCode is 0. Any other result falls through to the error message.
                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    _messageDialog.Show(Lang.Get(LangKey.INFORMATION), Lang.Get(LangKey.PASSWORD_CHANGED), Lang.Get(LangKey.OK),
                    () => {
                        // The page closes only after the user dismisses the confirmation, which
                        // returns to the previous page.
                        Navigation.PopAsync();
                    });
                    return;
                }

                // This line is also reached when the request did not complete, and response.Data
                // is passed on as it is.
                _shopService.ShowErrorMessage(this, response.Data);
            });
        }

        #endregion
    }
}

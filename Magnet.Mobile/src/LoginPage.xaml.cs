/*
 * Login screen that checks the email and password fields, then calls the shop service's Login with
 * the company ID and a completion callback, and shows a waiting dialog. A flag blocks a second
 * request while one is pending. The callback runs on the main thread, hides the dialog and clears
 * the flag. On success it stores the session token and profile in the user service and pops the
 * modal; otherwise the shop service shows the error. Labels get their localized text from Lang
 * when the page is built.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        IWaitingDialog _waitingDialog;
        IMessageDialog _messageDialog;
        Services.ShopService _shopService;
        Services.CompanyService _companyService;
        Services.IUserService _userService;
        Services.ISessionService _sessionService;
        /// <summary>
        /// Set just before the request and cleared only in HandleLoginCompleted, so taps while
        /// waiting do nothing.
        /// </summary>
        bool _loginInProgress;

        public LoginPage(IWaitingDialog waitingDialog, IMessageDialog messageDialog, Services.ShopService shopService, Services.CompanyService companyService, Services.IUserService userService, Services.ISessionService sessionService)
        {
            InitializeComponent();

            _waitingDialog = waitingDialog;

            _messageDialog = messageDialog;

            _shopService = shopService;

            _companyService = companyService;

            _userService = userService;

            _sessionService = sessionService;

            Title = Lang.Get(LangKey.LOGIN);

            InitializeViewControls();
        }

        private void InitializeViewControls()
        {
            //Email
            EmailLabel.Text = Lang.Get(LangKey.EMAIL);

            //Password
            PasswordLabel.Text = Lang.Get(LangKey.PASSWORD);

            //Login button
            LoginButton.Text = Lang.Get(LangKey.LOGIN_ACTION);

            // Each tap starts a new login unless one is already in progress; the button stays
            // enabled while the waiting dialog is up.
            LoginButton.Clicked += (d, e) => Login();

            //Lost Password
            LostPasswordTitleLabel.Text = Lang.Get(LangKey.LOST_MY_PASSWORD);

            // Tapping the lost-password label pushes a page resolved from Container onto the
            // navigation stack.
            LostPasswordTitleLabel.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(() => Navigation.PushAsync(Container.Resolve<LostPasswordPage>()))
            });
        }

        void Login()
        {
            // The flag is tested first, so while a login is pending the fields are not checked
            // again and no warning dialogs appear.
            if (!_loginInProgress && FieldsAreValid())
            {
                _loginInProgress = true;

                _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));

                // The result arrives later through HandleLoginCompleted; the flag and the waiting
                // dialog stay set until then.
                _shopService.Login(_companyService.CompanyID, EmailEntry.Text, PasswordEntry.Text, HandleLoginCompleted);
            }
        }

        /// <summary>
        /// Checks run in order (email empty, email format, password empty), and only the first
        /// failure shows a warning. Whitespace-only text counts as empty.
        /// </summary>
        protected bool FieldsAreValid()
        {
            //Email field
            if (string.IsNullOrWhiteSpace(EmailEntry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.EMAIL)), Lang.Get(LangKey.OK));

                return false;
            }

            if (!ValidationHelper.IsValidEmail(EmailEntry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.EMAIL_IS_NOT_VALID), Lang.Get(LangKey.OK));

                return false;
            }

            //Password field
            if (string.IsNullOrWhiteSpace(PasswordEntry.Text))
            {
                _messageDialog.Show(Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.PASSWORD)), Lang.Get(LangKey.OK));

                return false;
            }

            return true;
        }

        void HandleLoginCompleted(RestResponse<DTO.LoginResponse> response)
        {
            // The dialogs, the flag and Navigation are used on the main thread, whatever thread
            // the callback comes on.
            Device.BeginInvokeOnMainThread(() =>
            {
                _waitingDialog.Hide();

                // Cleared before the result is checked, so both success and failure allow another
                // try.
                _loginInProgress = false;

                // All three must hold; for example, a completed response with ErrorCode 3 takes
                // the error path.
                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    _userService.SessionToken = response.Data.SessionToken;

                    _userService.Profile = response.Data.Profile;

                    Navigation.PopModalAsync();
                }
                else
                {
                    // Data is passed as is and can be null here, such as when the response did not
                    // complete.
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }
    }
}

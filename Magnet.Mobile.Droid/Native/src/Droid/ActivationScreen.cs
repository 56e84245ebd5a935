/*
 * Sends the code typed by the user to the shop service, together with the company ID and the
 * e-mail from the launching intent, and handles the reply in a callback. OnCreate resolves the
 * dialogs and services and reads the e-mail before the layout is built. ViewDidLoad then wires the
 * button, so every field is set before the first tap. The callback hides the waiting dialog that
 * Activate opened, then either stores the session or shows the server's error.
 */
using Android.App;
using Android.OS;
using Android.Widget;

using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;

namespace Magnet.Mobile.Droid
{
    /// <summary>
    /// Activates the account registered with the "email" extra by the code sent to that address.
    /// On success the user is signed in and the screen finishes with result code 100, which
    /// RegisterScreen passes up.
    /// </summary>
    [Activity]
    public class ActivationScreen : BaseScreen
    {
        private IWaitingDialog _waitingDialog;
        private IMessageDialog _messageDialog;
        private ShopService _shopService;
        private CompanyService _companyService;
        private IUserService _userService;

        /// <summary>
        /// Null if the launching intent has no "email" extra, and it is passed on to Activate
        /// unchanged.
        /// </summary>
        private string _email;

        private EditText _activationCodeEditText;
        private Button _activateButton;

        protected override void OnCreate(Bundle bundle) {
            base.OnCreate(bundle);

            _waitingDialog = Container.Resolve<IWaitingDialog>();
            _messageDialog = Container.Resolve<IMessageDialog>();
            _shopService = Container.Resolve<ShopService>();
            _companyService = Container.Resolve<CompanyService>();
            _userService = Container.Resolve<IUserService>();

            _email = Intent.GetStringExtra("email");

            Window.SetBackgroundDrawableResource(ViewExtension.GetDrawableId(this, "background"));
            SetContentView(Resource.Layout.activation_screen);

            // Runs after SetContentView, because FindViewById finds none of the layout's views
            // before a layout is set.
            ViewDidLoad();
        }

        public void ViewDidLoad() {
            Title = Lang.Get(LangKey.ACTIVATE);
            InitializeViewControls();
        }

        private void InitializeViewControls() {
            FindViewById<TextView>(Resource.Id.ActivationScreenInformationTextView).Text = Lang.Get(LangKey.ACTIVATION_EMAIL_HINT);
            FindViewById<TextView>(Resource.Id.ActivationScreenActivationCodeTextView).Text = Lang.Get(LangKey.CODE);

            _activationCodeEditText = FindViewById<EditText>(Resource.Id.ActivationScreenActivationCodeEditText);

            _activateButton = FindViewById<Button>(Resource.Id.ActivationScreenActivateButton);
            _activateButton.Text = Lang.Get(LangKey.ACTIVATE_ACTION);
            _activateButton.Click += delegate {
                Activate();
            };
        }

        private void Activate() {
            // Whitespace counts as empty, so an entry of "  " shows the required-field warning and
            // sends nothing; any other text is sent untrimmed.
            if (string.IsNullOrWhiteSpace(_activationCodeEditText.Text)) {
                _messageDialog.Show(this, Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.CODE)), Lang.Get(LangKey.OK));
                return;
            }

            // This dialog is hidden in HandleActivateCompleted whatever the outcome.
            _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
            // The account is found by its e-mail, so no mobile number is sent.
            _shopService.Activate(_companyService.CompanyID, _email, null, _activationCodeEditText.Text, HandleActivateCompleted);
        }

        private void HandleActivateCompleted(RestResponse<LoginResponse> response) {
            // The callback may arrive off the UI thread, so the dialog and result work is moved
            // onto it.
            RunOnUiThread(() => {
                _waitingDialog.Hide();
                // A completed call whose ErrorCode is not zero falls to the error branch, just as
                // a transport failure does.
                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0) {
                    // The session is stored before the dialog, so the user is signed in however
                    // it is dismissed; the screen finishes on OK.
                    _userService.SessionToken = response.Data.SessionToken;
                    _userService.Profile = response.Data.Profile;

                    _messageDialog.Show(this, Lang.Get(LangKey.INFORMATION), Lang.Get(LangKey.ACCOUNT_ACTIVATED), Lang.Get(LangKey.OK), delegate {
                        // The cast makes the plain number 100 a Result, which is neither Result.Ok
                        // (-1) nor Result.Canceled (0).
                        SetResult((Result)100);
                        Finish();
                    });
                } else {
                    // response.Data can be null here, and it is passed on unchanged.
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }
    }
}

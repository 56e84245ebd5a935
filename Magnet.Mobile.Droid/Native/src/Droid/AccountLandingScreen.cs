/*
 * Shows the entry screen for accounts: a logo plus register and login buttons, with localized
 * texts. Each button opens its screen with request code 100. When a child screen returns result
 * code 100, this screen closes itself unless the returned intent asks to keep it. OnCreate must
 * inflate the layout before ViewDidLoad, because the view lookups need the inflated views.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

using TinyMessenger;

using Magnet.Mobile;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;
using Magnet.Mobile.Shared;


namespace Magnet.Mobile.Droid
{
    [Activity]
    public class AccountLandingScreen : BaseScreen
    {
        #region UI Controls
        private ImageView _logoImageView;
        private Button _registerButton;
        private TextView _existingAccountTextView;
        private Button _loginButton;
        #endregion

        #region Create/Destroy Method
        /// <summary>
        /// Sets the window background, inflates the layout, then runs ViewDidLoad. Swapping the
        /// last two steps would leave every FindViewById call with no layout to search.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            Window.SetBackgroundDrawableResource(this.GetDrawableId("background"));

            SetContentView(Resource.Layout.account_landing_screen);

            ViewDidLoad();
        }
        #endregion

        #region Life Cycle
        public void ViewDidLoad()
        {
            this.Title = Lang.Get(LangKey.LOGIN);

            InitializeViewControls();
        }
        #endregion

        #region UI Micro Logic
        private void InitializeViewControls()
        {
            _logoImageView = FindViewById<ImageView>(Resource.Id.AccountLandingLogoImageView);
            _logoImageView.SetImageResource(this.GetDrawableId("logo"));
            _registerButton = FindViewById<Button>(Resource.Id.AccountLandingRegisterButton);
            _registerButton.Text = Lang.Get(LangKey.REGISTER_ACTION);
            // Both buttons use the same request code, 100. OnActivityResult therefore cannot tell
            // which screen returned and acts only on the result code.
            _registerButton.Click += (sender, e) =>
            {
                var intent = new Intent(this, typeof(RegisterScreen));
                StartActivityForResult(intent, 100);
            };
            // This view is looked up by name at run time through GetId, not through a generated
            // Resource constant. GetIdentifier returns 0 when the name has no matching id.
            _existingAccountTextView = FindViewById<TextView>(this.GetId("AccountLandingExistingAccountTextView"));
            _existingAccountTextView.Text = Lang.Get(LangKey.LOGIN_IF_REGISTERED);
            _loginButton = FindViewById<Button>(Resource.Id.AccountLandingLoginButton);
            _loginButton.Text = Lang.Get(LangKey.LOGIN_ACTION);
            _loginButton.Click += (sender, e) =>
            {
                var intent = new Intent(this, typeof(LoginScreen));
                StartActivityForResult(intent, 100);
            };
        }
        #endregion

        #region Events
        /// <summary>
        /// Finish runs when the result code is 100 and either no intent came back or its
        /// ExcludeLandingScreen extra is missing or false. Only an explicit true keeps this screen
        /// open. Any other result code, such as Canceled after a back press, leaves it untouched.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (resultCode == (Result)100)
            {
                if (data == null || (data != null && !data.GetBooleanExtra("ExcludeLandingScreen", false)))
                {
                    this.Finish();
                }
            }
        }
        #endregion
    }
}

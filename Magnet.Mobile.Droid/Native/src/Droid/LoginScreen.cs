/*
 * Collects an email and password, checks them locally and sends them with the company ID to
 * ShopService.Login. A successful reply stores the session token and profile in the shared
 * IUserService and closes the screen with result code 100. The lost-password link opens
 * LostPasswordScreen for a result. A 100 coming back from it is passed on with its data, so a
 * finished password reset closes this screen too.
 */
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;

namespace Magnet.Mobile.Droid
{
	[Activity()]
	public class LoginScreen : BaseScreen
	{
		private IWaitingDialog _waitingDialog;
		private IMessageDialog _messageDialog;

		private ShopService _shopService;
		private CompanyService _companyService;
		private IUserService _userService;

		private TextView _emailTextView;
		private EditText _emailEditText;
		private TextView _passwordTextView;
		private EditText _passwordEditText;
		private Button _loginButton;
		private TextView _lostPasswordTextView;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			_shopService = Container.Resolve<ShopService>();
			_companyService = Container.Resolve<CompanyService>();
			_userService = Container.Resolve<IUserService>();
			_waitingDialog = Container.Resolve<IWaitingDialog>();
			_messageDialog = Container.Resolve<IMessageDialog>();

			this.Window.SetBackgroundDrawableResource(this.GetDrawableId("background"));
			this.SetContentView(Resource.Layout.login_screen);

			this.ViewDidLoad();
		}

		public void ViewDidLoad()
		{
			this.Title = Lang.Get(LangKey.LOGIN);

			this.InitializeViewControls();
		}

		private void InitializeViewControls()
		{
			_emailEditText = this.FindViewById<EditText>(Resource.Id.LoginEmailEditText);
			_emailEditText.Hint = Lang.Get(LangKey.EMAIL);

			_passwordEditText = this.FindViewById<EditText>(Resource.Id.LoginPasswordEditText);
			_passwordEditText.Hint = Lang.Get(LangKey.PASSWORD);

			_loginButton = this.FindViewById<Button>(Resource.Id.LoginLoginButton);
			_loginButton.Text = Lang.Get(LangKey.LOGIN_ACTION);
			_loginButton.Click += (a, c) =>
			{
				this.Login();
			};

			_lostPasswordTextView = this.FindViewById<TextView>(Resource.Id.LoginLostPasswordTextView);
			_lostPasswordTextView.Text = Lang.Get(LangKey.LOST_MY_PASSWORD);
			_lostPasswordTextView.Click += (a, c) =>
			{
				Intent lostPasswordScreen = new Intent(this, typeof(LostPasswordScreen));
				// Started for a result so that OnActivityResult below sees the code
				// LostPasswordScreen finishes with.
				this.StartActivityForResult(lostPasswordScreen, 100);
			};
		}

		private void Login()
		{
			// Invalid input shows a warning and sends nothing; the waiting dialog appears only
			// once a request is actually made.
			if (this.FieldsAreValid())
			{
				_waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
				_shopService.Login(_companyService.CompanyID, _emailEditText.Text, _passwordEditText.Text, HandleLoginCompleted);
			}
		}

		/// <summary>
		/// Checks the fields in screen order and reports only the first problem. An empty or
		/// whitespace-only email gives the required-field message, and a non-blank one that fails
		/// IsValidEmail gives the invalid-email message. The password is checked for blankness
		/// only.
		/// </summary>
		protected bool FieldsAreValid()
		{
			if (string.IsNullOrWhiteSpace(_emailEditText.Text))
			{
				_messageDialog.Show(this, Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.EMAIL)), Lang.Get(LangKey.OK));
				return false;
			}
			else if (!ValidationHelper.IsValidEmail(_emailEditText.Text))
			{
				_messageDialog.Show(this, Lang.Get(LangKey.WARNING), Lang.Get(LangKey.EMAIL_IS_NOT_VALID), Lang.Get(LangKey.OK));
				return false;
			}

			if (string.IsNullOrWhiteSpace(_passwordEditText.Text))
			{
				_messageDialog.Show(this, Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.PASSWORD)), Lang.Get(LangKey.OK));
				return false;
			}

			return true;
		}

		private void HandleLoginCompleted(RestResponse<LoginResponse> response)
		{
			this.RunOnUiThread(() =>
			{
				// Hidden first on every reply, so a failed login leaves the form usable for
				// another try.
				_waitingDialog.Hide();
				if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
				{
					_userService.SessionToken = response.Data.SessionToken;
					_userService.Profile = response.Data.Profile;

					// The caller receives 100 with no Intent data, unlike the forwarded case in
					// OnActivityResult.
					this.SetResult((Result)100);
					this.Finish();
				}
				else
				{
					_shopService.ShowErrorMessage(this, response.Data);
				}
			});
		}

		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);
			// requestCode is not compared, so a 100 from any child started for a result is
			// forwarded. Other codes, such as the user backing out of a child screen, leave this
			// screen open.
			if (resultCode == (Result)100)
			{
				this.SetResult((Result)100, data);
				this.Finish();
			}
		}
	}
}

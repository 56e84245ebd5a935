/*
 * Asks ShopService to email a lost-password validation code to the entered address. Once the
 * server accepts, it opens ResetPasswordScreen with that email, where the user enters the code and
 * a new password. When ResetPasswordScreen finishes with result code 100, this screen passes the
 * code and its data back to its own caller and closes, which lets LoginScreen close as well.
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
	[Activity]
	public class LostPasswordScreen : BaseScreen
	{
		private IWaitingDialog _waitingDialog;
		private IMessageDialog _messageDialog;

		private ShopService _shopService;
		private CompanyService _companyService;

		private TextView _emailTextView;
		private EditText _emailEditText;
		private Button _requestButton;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			_shopService = Container.Resolve<ShopService>();
			_companyService = Container.Resolve<CompanyService>();
			_waitingDialog = Container.Resolve<IWaitingDialog>();
			_messageDialog = Container.Resolve<IMessageDialog>();

			this.Window.SetBackgroundDrawableResource(this.GetDrawableId("background"));
			this.SetContentView(Resource.Layout.lost_password_screen);

			this.ViewDidLoad();
		}

		public void ViewDidLoad()
		{
			this.Title = Lang.Get(LangKey.LOST_MY_PASSWORD);

			this.InitializeViewControls();
		}

		private void InitializeViewControls()
		{
			_emailEditText = this.FindViewById<EditText>(Resource.Id.LostPasswordEmailEditText);
			_emailEditText.Hint = Lang.Get(LangKey.EMAIL);

			_requestButton = this.FindViewById<Button>(Resource.Id.LostPasswordRequestButton);
			_requestButton.Text = Lang.Get(LangKey.REQUEST_PASSWORD);
			_requestButton.Click += (a, c) =>
			{
				this.RequestPassword();
			};
		}

		private void RequestPassword()
		{
			// Sends nothing unless the email is non-blank and passes IsValidEmail; the first
			// failing check shows its own warning.
			if (this.FieldsAreValid())
			{
				_waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
				// The LostPassword validation type goes with the company ID and the typed address.
				_shopService.SendEmailValidationCode(_companyService.CompanyID, EmailValidationType.LostPassword, _emailEditText.Text, this.HandleSendValidationCodeCompleted);
			}
		}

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

			return true;
		}

		private void HandleSendValidationCodeCompleted(RestResponse<BaseResponse> response)
		{
			this.RunOnUiThread(() =>
			{
				_waitingDialog.Hide();
				if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
				{
					Intent resetPasswordScreen = new Intent(this, typeof(ResetPasswordScreen));
					// The field is read again when the reply arrives. ResetPasswordScreen receives
					// it under the email key and uses it as the account to reset.
					resetPasswordScreen.PutExtra("email", _emailEditText.Text);
					// Started for a result so the success code from ResetPasswordScreen reaches
					// OnActivityResult below.
					this.StartActivityForResult(resetPasswordScreen, 100);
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
			// Anything other than 100, such as the user backing out of the reset screen, keeps
			// this screen open, so another code can be requested.
			if (resultCode == (Result)100)
			{
				this.SetResult((Result)100, data);
				this.Finish();
			}
		}
	}
}

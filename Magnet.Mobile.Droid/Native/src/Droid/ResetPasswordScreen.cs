/*
 * Lets the user set a new password with the code emailed to them, for the address passed in by
 * LostPasswordScreen. The email comes from the saved instance state when the activity is recreated
 * and from the starting Intent otherwise. OnSaveInstanceState writes it back so it survives
 * recreation. After local checks, the code and new password go to ShopService.ResetPassword. On
 * success a message is shown; once it is dismissed, the screen finishes with result code 100 and
 * an ExcludeLandingScreen extra set to true.
 */
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Widget;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;

namespace Magnet.Mobile.Droid
{
	[Activity()]
	public class ResetPasswordScreen : BaseScreen
	{
		private IWaitingDialog _waitingDialog;
		private IMessageDialog _messageDialog;

		private ShopService _shopService;
		private CompanyService _companyService;

		/// <summary>
		/// Not typed on this screen. It identifies the account in the reset request and must be set
		/// before ResetPassword is called.
		/// </summary>
		private string _email;

		private TextView _informationTextView;
		private TextView _activationCodeTextView;
		private EditText _activationCodeEditText;
		private TextView _passwordTextView;
		private EditText _passwordEditText;
		private TextView _confirmPasswordTextView;
		private EditText _confirmPasswordEditText;
		private Button _resetButton;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			_shopService = Container.Resolve<ShopService>();
			_companyService = Container.Resolve<CompanyService>();
			_waitingDialog = Container.Resolve<IWaitingDialog>();
			_messageDialog = Container.Resolve<IMessageDialog>();

			// A non-null bundle means the activity is being recreated, so the value saved in
			// OnSaveInstanceState is used. On first launch the Intent extra is read, which is null
			// if the caller did not supply it.
			if (bundle != null)
			{
				_email = bundle.GetString("email");
			}
			else
			{
				_email = this.Intent.GetStringExtra("email");
			}

			this.Window.SetBackgroundDrawableResource(this.GetDrawableId("background"));
			this.SetContentView(Resource.Layout.reset_password_screen);

			this.ViewDidLoad();
		}

		protected override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
			// Saved under the same email key that OnCreate reads, so the address is not lost when
			// the activity is destroyed and recreated.
			outState.PutString("email", _email);
		}

		public void ViewDidLoad()
		{
			this.Title = Lang.Get(LangKey.RESET_PASSWORD);

			this.InitializeViewControls();
		}

		private void InitializeViewControls()
		{
			_informationTextView = this.FindViewById<TextView>(Resource.Id.ResetPasswordInformationTextView);
			_informationTextView.Text = Lang.Get(LangKey.ACTIVATION_EMAIL_HINT);

			_activationCodeEditText = this.FindViewById<EditText>(Resource.Id.ResetPasswordActivationCodeEditText);
			_activationCodeEditText.Hint = Lang.Get(LangKey.CODE);

			_passwordEditText = this.FindViewById<EditText>(Resource.Id.ResetPasswordPasswordEditText);
			_passwordEditText.Hint = Lang.Get(LangKey.PASSWORD);

			_confirmPasswordEditText = this.FindViewById<EditText>(Resource.Id.ResetPasswordConfirmPasswordEditText);
			_confirmPasswordEditText.Hint = Lang.Get(LangKey.PASSWORD_CONFIRMATION);

			_resetButton = this.FindViewById<Button>(Resource.Id.ResetPasswordResetButton);
			_resetButton.Text = Lang.Get(LangKey.UPDATE_ACTION);
			_resetButton.Click += (a, c) =>
			{
				this.ResetPassword();
			};
		}

		private void ResetPassword()
		{
			if (this.FieldsAreValid())
			{
				_waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
				// The third argument is always null here; the email comes from the stored field,
				// not from an input on this screen.
				_shopService.ResetPassword(_companyService.CompanyID, _email, null, _activationCodeEditText.Text, _passwordEditText.Text, this.HandleResetPasswordCompleted);
			}
		}

		/// <summary>
		/// Checks run in order and stop at the first failure: code blank, password blank,
		/// confirmation blank, then the two password texts differing. The comparison is exact and
		/// case-sensitive, so Secret1 and secret1 count as a mismatch.
		/// </summary>
		protected bool FieldsAreValid()
		{
			if (string.IsNullOrWhiteSpace(_activationCodeEditText.Text))
			{
				_messageDialog.Show(this, Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.CODE)), Lang.Get(LangKey.OK));
				return false;
			}

			if (string.IsNullOrWhiteSpace(_passwordEditText.Text))
			{
				_messageDialog.Show(this, Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.PASSWORD)), Lang.Get(LangKey.OK));
				return false;
			}

			if (string.IsNullOrWhiteSpace(_confirmPasswordEditText.Text))
			{
				_messageDialog.Show(this, Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.PASSWORD_CONFIRMATION)), Lang.Get(LangKey.OK));
				return false;
			}
			else if (_passwordEditText.Text != _confirmPasswordEditText.Text)
			{
				_messageDialog.Show(this, Lang.Get(LangKey.WARNING), Lang.Get(LangKey.PASSWORDS_DOES_NOT_MATCH), Lang.Get(LangKey.OK));
				return false;
			}

			return true;
		}

		private void HandleResetPasswordCompleted(RestResponse<BaseResponse> response)
		{
			this.RunOnUiThread(() =>
			{
				_waitingDialog.Hide();
				if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
				{
					// The result is set only after the user dismisses the message, so the chain of
					// screens closes after the confirmation is read.
					_messageDialog.Show(this, Lang.Get(LangKey.INFORMATION), Lang.Get(LangKey.PASSWORD_CHANGED), Lang.Get(LangKey.OK), () =>
					{
						Intent intent = new Intent();
						// This Intent travels back through LostPasswordScreen and LoginScreen,
						// which both forward the data unchanged with result code 100.
						intent.PutExtra("ExcludeLandingScreen", true);
						this.SetResult((Result)100, intent);
						this.Finish();
					});
				}
				else
				{
					_shopService.ShowErrorMessage(this, response.Data);
				}
			});
		}
	}
}

/*
 * Creates a customer account from a full name, email and password. These go to
 * ShopService.Register with the company ID, the Android device type and the device token held by
 * IUserService. The server's CustomerStatus decides what follows. An active account is logged in
 * at once by storing its token and profile, and the screen closes with result code 100 after the
 * user acknowledges a message. An account waiting for email activation opens ActivationScreen
 * instead, and a 100 result from it is forwarded to this screen's caller with its data.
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
	public class RegisterScreen : BaseScreen
	{
		private IWaitingDialog _waitingDialog;
		private IMessageDialog _messageDialog;

		private ShopService _shopService;
		private CompanyService _companyService;
		private IUserService _userService;

		private EditText _fullNameEditText;
		private EditText _emailEditText;
		private EditText _passwordEditText;
		private Button _registerButton;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			_shopService = Container.Resolve<ShopService>();
			_companyService = Container.Resolve<CompanyService>();
			_userService = Container.Resolve<IUserService>();
			_waitingDialog = Container.Resolve<IWaitingDialog>();
			_messageDialog = Container.Resolve<IMessageDialog>();

			this.Window.SetBackgroundDrawableResource(this.GetDrawableId("background"));
			this.SetContentView(Resource.Layout.register_screen);

			this.ViewDidLoad();
		}

		public void ViewDidLoad()
		{
			this.Title = Lang.Get(LangKey.REGISTER);

			this.InitializeViewControls();
		}

		private void InitializeViewControls()
		{
			_fullNameEditText = this.FindViewById<EditText>(Resource.Id.RegisterFullNameEditText);
			_fullNameEditText.Hint = Lang.Get(LangKey.FULL_NAME);

			_emailEditText = this.FindViewById<EditText>(Resource.Id.RegisterEmailEditText);
			_emailEditText.Hint = Lang.Get(LangKey.EMAIL);

			_passwordEditText = this.FindViewById<EditText>(Resource.Id.RegisterPasswordEditText);
			_passwordEditText.Hint = Lang.Get(LangKey.PASSWORD);

			_registerButton = this.FindViewById<Button>(Resource.Id.RegisterRegisterButton);
			_registerButton.Text = Lang.Get(LangKey.REGISTER_ACTION);
			_registerButton.Click += (a, c) =>
			{
				this.Register();
			};
		}

		private void Register()
		{
			if (this.FieldsAreValid())
			{
				_waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
				// Arguments are positional; the two nulls and the two false values are sent
				// unchanged on every registration.
				_shopService.Register(_companyService.CompanyID, DeviceType.Android, _userService.DeviceToken, _fullNameEditText.Text, null, _emailEditText.Text, null, _passwordEditText.Text, false, false, this.HandleRegisterCompleted);
			}
		}

		/// <summary>
		/// Checks run in order and only the first problem is reported: full name blank, then full
		/// name rejected by IsValidFullName, then email blank or malformed, then password blank.
		/// The password has no format or length check here.
		/// </summary>
		protected bool FieldsAreValid()
		{
			if (string.IsNullOrWhiteSpace(_fullNameEditText.Text))
			{
				_messageDialog.Show(this, Lang.Get(LangKey.WARNING), string.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.FULL_NAME)), Lang.Get(LangKey.OK));
				return false;
			}
			else if (!ValidationHelper.IsValidFullName(_fullNameEditText.Text))
			{
				_messageDialog.Show(this, Lang.Get(LangKey.WARNING), Lang.Get(LangKey.FULLNAME_IS_NOT_VALID), Lang.Get(LangKey.OK));
				return false;
			}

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

		private void HandleRegisterCompleted(RestResponse<RegisterResponse> response)
		{
			this.RunOnUiThread(() =>
			{
				_waitingDialog.Hide();
				if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
				{
					// The response carries the status as a number, which is cast to the enum
					// before the switch.
					CustomerStatus status = (CustomerStatus)response.Data.CustomerStatus;
					// Only Active and WaitingForEmailActivation are handled. For any other status
					// the waiting dialog is already hidden and the screen stays open as it is.
					switch (status)
					{
						case CustomerStatus.Active:
							{
								_userService.SessionToken = response.Data.SessionToken;
								_userService.Profile = response.Data.Profile;

								// SetResult and Finish wait until the user closes the message, so
								// the confirmation is seen before the screen goes away.
								_messageDialog.Show(this, Lang.Get(LangKey.INFORMATION), Lang.Get(LangKey.ACCOUNT_ACTIVATED), Lang.Get(LangKey.OK), () =>
								{
									this.SetResult((Result)100);
									this.Finish();
								});
							}
							break;
						// Token and profile are not stored in this case; ActivationScreen gets the
						// email under the email key.
						case CustomerStatus.WaitingForEmailActivation:
							{
								Intent registerScreen = new Intent(this, typeof(ActivationScreen));
								registerScreen.PutExtra("email", _emailEditText.Text);
								this.StartActivityForResult(registerScreen, 100);
							}
							break;
					}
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
			// Forwards ActivationScreen's 100 with its Intent data, so the screen that opened
			// registration sees the same outcome.
			if (resultCode == (Result)100)
			{
				this.SetResult((Result)100, data);
				this.Finish();
			}
		}
	}
}

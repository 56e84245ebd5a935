/*
 * Android activity that lets the signed-in user change their password. OnCreate resolves the
 * services from Container and sets the background and layout. It then calls ViewDidLoad, which
 * sets the title and binds the edit texts and the button. A button click runs the field checks,
 * shows the waiting dialog and passes the request to the shop service with
 * HandleChangePasswordCompleted as the callback. That callback works on the UI thread, hides the
 * waiting dialog and either shows a confirmation that closes the screen or shows an error.
 */
using System;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;

namespace Magnet.Mobile.Droid
{
    [Activity]
    public class ChangePasswordScreen : BaseScreen
    {
        /// <summary>
        /// The waiting dialog is shared by ChangePassword, which shows it, and the completion
        /// callback, which hides it.
        /// </summary>
        private IWaitingDialog _waitingDialog;
        private IMessageDialog _messageDialog;
        private ShopService _shopService;
        private IUserService _userService;

        private TextView _passwordTextView;
        private EditText _passwordEditText;
        private TextView _newPasswordTextView;
        private EditText _newPasswordEditText;
        private TextView _confirmNewpasswordTextView;
        private EditText _confirmNewpasswordEditText;
        private Button _changeButton;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The services are resolved once here and read later by ChangePassword and the
            // completion callback.
            _shopService = Container.Resolve<ShopService>();
            _userService = Container.Resolve<IUserService>();
            _waitingDialog = Container.Resolve<IWaitingDialog>();
            _messageDialog = Container.Resolve<IMessageDialog>();

            Window.SetBackgroundDrawableResource(this.GetDrawableId("background"));
            // The layout must be set before ViewDidLoad, because InitializeViewControls looks up
            // the edit texts and the button by id in it.
            SetContentView(Resource.Layout.change_password_screen);
            ViewDidLoad();
        }

        public void ViewDidLoad()
        {
            Title = Lang.Get(LangKey.CHANGE_MY_PASSWORD);
            InitializeViewControls();
        }

        private void InitializeViewControls()
        {
            _passwordEditText = FindViewById<EditText>(Resource.Id.ChangePasswordPasswordEditText);
            _passwordEditText.Hint = Lang.Get(LangKey.PASSWORD);
            _newPasswordEditText = FindViewById<EditText>(Resource.Id.ChangePasswordNewPasswordEditText);
            _newPasswordEditText.Hint = Lang.Get(LangKey.NEW_PASSWORD);
            _confirmNewpasswordEditText = FindViewById<EditText>(Resource.Id.ChangePasswordConfirmNewPasswordEditText);
            _confirmNewpasswordEditText.Hint = Lang.Get(LangKey.NEW_PASSWORD_CONFIRMATION);
            _changeButton = FindViewById<Button>(Resource.Id.ChangePasswordChangeButton);
            _changeButton.Text = Lang.Get(LangKey.CHANGE_ACTION);
            // The handler is attached each time InitializeViewControls runs, and OnCreate calls it
            // once per activity instance.
            _changeButton.Click += (a, c) =>
            {
                ChangePassword();
            };
        }

        private void ChangePassword()
        {
            if (FieldsAreValid())
            {
                // The dialog is shown only after validation passes, so a failed check never leaves
                // it open. HandleChangePasswordCompleted hides it.
                _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));
                // Sends the current password and the confirmation field. FieldsAreValid has
                // already made sure the confirmation equals the new password.
                _shopService.ChangePassword(_passwordEditText.Text, _confirmNewpasswordEditText.Text,
                    HandleChangePasswordCompleted);
            }
        }

        /// <summary>
        /// The checks run in order (current, new, confirmation, match), and the first failure shows
        /// a single warning and returns false. For example, current "a", new "b" and an empty
        /// confirmation gives a warning naming the confirmation field.
        /// </summary>
        protected bool FieldsAreValid()
        {
            // IsNullOrWhiteSpace makes a field of only spaces count as empty.
            if (String.IsNullOrWhiteSpace(_passwordEditText.Text))
            {
                _messageDialog.Show(this, Lang.Get(LangKey.WARNING), String.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.PASSWORD)), Lang.Get(LangKey.OK));
                return false;
            }

            if (String.IsNullOrWhiteSpace(_newPasswordEditText.Text))
            {
                _messageDialog.Show(this, Lang.Get(LangKey.WARNING), String.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.NEW_PASSWORD)), Lang.Get(LangKey.OK));
                return false;
            }

            if (String.IsNullOrWhiteSpace(_confirmNewpasswordEditText.Text))
            {
                _messageDialog.Show(this, Lang.Get(LangKey.WARNING), String.Format(Lang.Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Lang.Get(LangKey.NEW_PASSWORD_CONFIRMATION)), Lang.Get(LangKey.OK));
                return false;
            }

            // Ordinal, case-sensitive comparison: "Abc" and "abc" count as different.
            if (_newPasswordEditText.Text != _confirmNewpasswordEditText.Text)
            {
                _messageDialog.Show(this, Lang.Get(LangKey.WARNING), Lang.Get(LangKey.PASSWORDS_DOES_NOT_MATCH), Lang.Get(LangKey.OK));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same success rule as the profile screen. On success the screen closes only after the
        /// confirmation dialog is dismissed.
        /// </summary>
        private void HandleChangePasswordCompleted(RestResponse<BaseResponse> response)
        {
            // The dialogs and Finish touch the UI, so all work in the callback is posted to the UI
            // thread.
            RunOnUiThread(() =>
            {
                _waitingDialog.Hide();

                // A completed response whose ErrorCode is 3, for example, fails this test and goes
                // to the error branch.
                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    _messageDialog.Show(this, Lang.Get(LangKey.INFORMATION), Lang.Get(LangKey.PASSWORD_CHANGED), Lang.Get(LangKey.OK), () =>
                    {
                        Finish();
                    });
                }
                else
                {
                    // response.Data is passed unchanged and can be null here when the transport
                    // did not complete.
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }
    }
}

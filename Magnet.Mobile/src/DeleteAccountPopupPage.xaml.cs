/*
 * Shows a popup that asks the user to tick a confirmation row before their account is deleted.
 * Tapping the row flips the shared _confirmed flag and swaps the checkbox image. The delete button
 * proceeds only while that flag is set; otherwise it turns the prompt red. Deletion shows a
 * waiting dialog and sends the session company's ID to the shop service. Its callback either
 * clears the stored user session and returns to the root page, or shows an error.
 */
using Magnet.Mobile.Services;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeleteAccountPopupPage : PopupPage
    {
        private IWaitingDialog _waitingDialog;
        private IMessageDialog _messageDialog;
        private ShopService _shopService;
        private IUserService _userService;
        private ISessionService _sessionService;

        /// <summary>
        /// Set to false whenever the controls are initialised, and changed only by the tap command
        /// below; it gates DeleteAccount.
        /// </summary>
        private bool _confirmed;

        public DeleteAccountPopupPage(IWaitingDialog waitingDialog, IMessageDialog messageDialog, ShopService shopService, IUserService userService, ISessionService sessionService)
        {
            InitializeComponent();

            _waitingDialog = waitingDialog;
            _messageDialog = messageDialog;
            _shopService = shopService;
            _userService = userService;
            _sessionService = sessionService;

            InitializeViewControls();
        }

        public void InitializeViewControls()
        {
            DeleteAccountButton.Text = Lang.Get(LangKey.DELETE_ACCOUNT);
            CancelButton.Text = Lang.Get(LangKey.CANCEL);

            _confirmed = false;
            ConfirmDeleteAccountLabel.Text = Lang.Get(LangKey.CONFIRM_DELETE_ACCOUNT);
            // The recognizer sits on the whole stack layout, so tapping anywhere in the row
            // toggles the flag, not just the checkbox image.
            ConfirmDeleteAccountStackLayout.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    _confirmed = !_confirmed;
                    ChangeNotificationValue(_confirmed, ConfirmDeleteAccountCheckBox);
                })
            });
        }

        public void DeleteAccountButton_Clicked(object sender, EventArgs e)
        {
            if (_confirmed)
            {
                DeleteAccount();
            }
            else ConfirmDeleteAccountLabel.TextColor = Xamarin.Forms.Color.FromHex("ff0000");
        }

        public void CancelButton_Clicked(object sender, EventArgs e)
        {
            Navigation.PopPopupAsync();
        }

        private void DeleteAccount()
        {
            _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));

            _shopService.DeleteAccount(_sessionService.Company.ID, HandleDeleteAccountCompleted);
        }

        private void HandleDeleteAccountCompleted(RestResponse<DTO.BaseResponse> response)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                _waitingDialog.Hide();

                // Success needs a completed transport, a non-null body and ErrorCode 0; any other
                // case passes response.Data, which may be null, to the error display.
                if (response.ResponseStatus == RestResponseStatus.Completed && (response.Data != null && response.Data.ErrorCode == 0))
                {
                    // Emptying both tokens and the profile signs the user out locally.
                    _userService.CartToken = string.Empty;
                    _userService.SessionToken = string.Empty;
                    _userService.Profile = null;

                    // Neither navigation call is awaited; the popup is dismissed before the page
                    // stack is reset.
                    Navigation.PopPopupAsync();
                    Navigation.PopToRootAsync();
                }
                else _shopService.ShowErrorMessage(this, response.Data);
            });
        }
        private void ChangeNotificationValue(bool isSelected, Image checkbox)
        {
            // Checking restores the dark label colour, and unchecking repeats the red warning.
            if (isSelected) {
                ConfirmDeleteAccountLabel.TextColor = Xamarin.Forms.Color.FromHex("171717");
                checkbox.Source = ImageSource.FromResource("Magnet.Mobile.Images.checkboxchecked.png");
            } else {
                ConfirmDeleteAccountLabel.TextColor = Xamarin.Forms.Color.FromHex("ff0000");
                checkbox.Source = ImageSource.FromResource("Magnet.Mobile.Images.checkboxnull.png");
            }
        }
    }
}

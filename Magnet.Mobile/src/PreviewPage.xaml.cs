/*
 * Lets the user open a company preview, either from a typed code or from a fixed sample code. Each
 * time the page appears, it clears the user service's tokens and profile. LoadAppPreview chooses
 * the code, sets the static ShopService base URL, then resolves a ShopService and starts
 * GetCompanyPreview with HandleGetCompanyPreviewCompleted as its callback. That callback hides the
 * waiting dialog and either stores the preview in the session service and shows the splash page,
 * or reports the error through the same ShopService.
 */
#region

using System;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;
using Unity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Magnet.Mobile.Lang;

#endregion

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PreviewPage : ContentPage
    {
        /// <summary>
        /// The four injected services are set once in the constructor; _shopService is resolved per
        /// request in LoadAppPreview, after the base URL is set, and the completion handler reuses
        /// it for errors.
        /// </summary>
        private readonly IWaitingDialog _waitingDialog;
        private readonly IMessageDialog _messageDialog;
        private readonly IUserService _userService;
        private readonly ISessionService _sessionService;
        private ShopService _shopService;

        public PreviewPage(IWaitingDialog waitingDialog, IMessageDialog messageDialog,
            IUserService userService, ISessionService sessionService)
        {
            // Must run before InitializeViewControls, which attaches handlers to LoginButton and
            // ViewSampleButton created from the XAML.
            InitializeComponent();

            _waitingDialog = waitingDialog;
            _messageDialog = messageDialog;
            _userService = userService;
            _sessionService = sessionService;

            InitializeViewControls();

            // Read after InitializeViewControls pins the culture to English.
            Title = Get(LangKey.LOGIN);
        }

        private void InitializeViewControls()
        {
            // Both the formatting and the UI culture of the thread running the constructor are set
            // to English.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en");
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en");
            
            // Login checks for a non-blank entry first; the sample button skips that check because
            // its path never reads CodeEntry.
            LoginButton.Clicked += (d, e) =>
            {
                if (FieldsAreValid()) LoadAppPreview(false);
            };

            ViewSampleButton.Clicked += (d, e) =>
            {
                LoadAppPreview(true);
            };
        }

        /// <summary>
        /// Runs on every appearance, so coming back to this page leaves no language, tokens or
        /// profile from an earlier login in the user service.
        /// </summary>
        protected override void OnAppearing()
        {
            _userService.LanguageCode = string.Empty;
            _userService.DeviceToken = string.Empty;
            _userService.CartToken = string.Empty;
            _userService.SessionToken = string.Empty;
            _userService.Profile = null;
            base.OnAppearing();
        }

        /// <summary>
        /// The sample path uses code 999999 with the same base URL as plain codes. Each accepted
        /// branch writes the static ShopService.REST_API_BASE_URL before the service is resolved;
        /// rejected input returns before any URL change or request.
        /// </summary>
        private void LoadAppPreview(bool isSample)
        {
            int code;

            if (isSample)
            {
                code = 999999;
                ShopService.REST_API_BASE_URL = "https://api.shop.example/v1/";
            }
            else if (CodeEntry.Text.StartsWith("999"))
            {
                // The "999" prefix only selects the staging server and is stripped before parsing,
                // so "999123" requests code 123; a bare "999" or non-digit remainder is rejected
                // with a warning.
                if (!int.TryParse(CodeEntry.Text.Substring(3, CodeEntry.Text.Length - 3), out code))
                {
                    _messageDialog.Show(Get(LangKey.WARNING),
                        string.Format(Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Get(LangKey.CODE)),
                        Get(LangKey.OK));
                    return;
                }
                ShopService.REST_API_BASE_URL = "https://api.stage.shop.example/v1/";
            }
            else
            {
                // The entry is only checked for blank text; non-digit or over-range input is
                // rejected with a warning.
                if (!int.TryParse(CodeEntry.Text, out code))
                {
                    _messageDialog.Show(Get(LangKey.WARNING),
                        string.Format(Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Get(LangKey.CODE)),
                        Get(LangKey.OK));
                    return;
                }
                ShopService.REST_API_BASE_URL = "https://api.shop.example/v1/";
            }

            // The waiting dialog shown here is hidden only in HandleGetCompanyPreviewCompleted.
            _shopService = Container.Resolve<ShopService>();
            _waitingDialog.Show(this, Get(LangKey.PROCESSING));
            _shopService.GetCompanyPreview(code, HandleGetCompanyPreviewCompleted);
        }

        protected bool FieldsAreValid()
        {
            if (string.IsNullOrWhiteSpace(CodeEntry.Text))
            {
                _messageDialog.Show(Get(LangKey.WARNING),
                    string.Format(Get(LangKey.FIELD_IS_REQUIRED_FORMAT), Get(LangKey.CODE)),
                    Get(LangKey.OK));
                return false;
            }

            return true;
        }

        private void HandleGetCompanyPreviewCompleted(RestResponse<BaseResponse<CompanyPreviewDTO>> response)
        {
            // The dialog and navigation calls touch the UI, so the handler's work is posted to the
            // main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                _waitingDialog.Hide();
                // Success needs a completed response, a non-null payload and ErrorCode 0; anything
                // else, including a null response, takes the error branch.
                if (response?.ResponseStatus == RestResponseStatus.Completed && response.Data != null &&
                    response.Data.ErrorCode == 0)
                {
                    _sessionService.CompanyPreview = response.Data.Data;
                    // The splash page is pushed modally without animation, and the push is not
                    // awaited.
                    Navigation.PushModalAsync(Container.Resolve<SplashPage>(), false);
                }
                else
                {
                    _shopService.ShowErrorMessage(this, response.Data);
                }
            });
        }
    }
}

/*
 * Shows the splash screen while the company configuration is fetched, then hands control to the
 * home page. The constructor resolves the services and picks the culture and splash image. Each
 * time the page appears, LoadCompany requests the company with the device platform and app
 * version, and the callback moves to the main thread to branch on success, an available update or
 * failure. On success NavigateToHome installs the theme and text-direction stylesheets, stores the
 * company and profile, and replaces the application's main page with a themed navigation page.
 * Failure offers a retry that repeats the request.
 */
using System;
using System.IO;
using System.Reflection;
using System.Globalization;
using System.Threading;
using Xamarin.Essentials;
using Xamarin.Forms;
using Magnet.Mobile.Services;
using Magnet.Mobile.DTO;
using ZXing.Net.Mobile.Forms;

namespace Magnet.Mobile
{
    public partial class SplashPage : ContentPage
    {
        private IWaitingDialog _waitingDialog;

        private IMessageDialog _messageDialog;

        private ShopService _shopService;

        private CompanyService _companyService;

        private IUserService _userService;

        private ISessionService _sessionService;

        /// <summary>
        /// Kept so the cart message handler can push onto the same navigation stack that became the
        /// main page.
        /// </summary>
        private NavigationPage _mainNavigationPage;

        public SplashPage()
        {
            InitializeComponent();

            _waitingDialog = Container.Resolve<IWaitingDialog>();
            _messageDialog = Container.Resolve<IMessageDialog>();
            _shopService = Container.Resolve<ShopService>();
            _sessionService = Container.Resolve<ISessionService>();
            _companyService = Container.Resolve<CompanyService>();
            _userService = Container.Resolve<IUserService>();

            InitializeViewControls();
        }

        private void InitializeViewControls()
        {
            // The user's stored language takes precedence, and the company's configured language
            // is the fallback, so both cultures always follow the same code.
            var languageCode = _userService.LanguageCode;
            if (!string.IsNullOrEmpty(languageCode))
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo(languageCode);
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(languageCode);
            }
            else
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo(_companyService.LanguageCode);
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(_companyService.LanguageCode);
            }

            // A company preview, when present, supplies its splash image as base64 text decoded
            // into a memory stream; otherwise the bundled splash.png is shown.
            if (_sessionService.CompanyPreview != null)
            {
                var splashImageStream = new MemoryStream(Convert.FromBase64String(_sessionService.CompanyPreview.SplashImageData));
                SplashImage.Source = ImageSource.FromStream(() => splashImageStream);
            }
            else
            {
                SplashImage.Source = ImageSource.FromFile("splash.png");
            }
        }

        /// <summary>
        /// The company request runs every time the page appears, not only the first time.
        /// </summary>
        protected override void OnAppearing()
        {
            LoadCompany();
            base.OnAppearing();
        }

        public void LoadCompany()
        {
            _waitingDialog.Show(this, Lang.Get(LangKey.LOADING_PROCESS));
            // Only iOS is told apart; every other platform is reported as Android.
            var deviceType = DeviceInfo.Platform == DevicePlatform.iOS ? DeviceType.iPhone : DeviceType.Android;
            _shopService.GetCompany(_companyService.CompanyID, deviceType, AppInfo.VersionString,
                HandleGetCompanyCompleted);
        }

        private void HandleGetCompanyCompleted(RestResponse<CompanyResponse> response)
        {
            // Dialog and navigation work is queued onto the main thread, so the callback itself
            // can run on any thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                _waitingDialog.Hide();

                // Success needs a completed transport, a non-null body and an ErrorCode of zero;
                // any other combination takes the retry prompt.
                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    // A successful company load clears the cart token held by the user service.
                    _userService.CartToken = string.Empty;

                    // A required update only offers the download and the splash stays up; an
                    // optional one asks, and No goes on to the home page.
                    if (response.Data.Update == null || !response.Data.Update.IsAvailable)
                    {
                        NavigateToHome(response.Data);
                    }
                    else if (response.Data.Update.IsRequired)
                    {
                        _messageDialog.Show(Lang.Get(LangKey.NEW_VERSION), Lang.Get(LangKey.NEW_VERSION_DOWNLOAD_REQUIRED), Lang.Get(LangKey.OK), () => DownloadNewVersion(response.Data.Update.Url));
                    }
                    else
                    {
                        _messageDialog.Confirm(Lang.Get(LangKey.NEW_VERSION), Lang.Get(LangKey.NEW_VERSION_DOWNLOAD_CONFIRMATION), Lang.Get(LangKey.YES), Lang.Get(LangKey.NO), () => DownloadNewVersion(response.Data.Update.Url), () => NavigateToHome(response.Data));
                    }
                }
                else
                {
                    // Try again calls LoadCompany, which shows the waiting dialog and repeats the
                    // request; Cancel has no action, so the splash page stays displayed.
                    _messageDialog.Confirm(Lang.Get(LangKey.WARNING), Lang.Get(LangKey.CONNECTION_ERROR), Lang.Get(LangKey.TRY_AGAIN), Lang.Get(LangKey.CANCEL), () => LoadCompany(), null);
                }
            });
        }

        private void NavigateToHome(CompanyResponse data)
        {
            // The theme becomes an in-memory CSS stylesheet in the application resources, followed
            // by the rtl or ltr stylesheet embedded in the App assembly, chosen by the company
            // language direction.
            using (StringReader sr = new StringReader(FormatStyle(data.Company.Theme)))
            {
                Application.Current.Resources.Add(Xamarin.Forms.StyleSheets.StyleSheet.FromReader(sr));
            }

            if (data.Company.Language.IsRtl)
            {
                Application.Current.Resources.Add(Xamarin.Forms.StyleSheets.StyleSheet.FromResource("Assets/rtl.css", typeof(App).GetTypeInfo().Assembly));
            }
            else
            {
                Application.Current.Resources.Add(Xamarin.Forms.StyleSheets.StyleSheet.FromResource("Assets/ltr.css", typeof(App).GetTypeInfo().Assembly));
            }

           
            // Company must be stored before the CustomNavigationPage below is created, because its
            // constructor reads the header colors from the session's Company.
            _sessionService.Company = data.Company;

            if (data.Profile != null)
            {
                _userService.Profile = data.Profile;
            }

            // Without a stored user language, the culture switches to the language returned by the
            // server, replacing the fallback set at construction.
            if (string.IsNullOrEmpty(_userService.LanguageCode))
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo(_sessionService.Company.Language.Code);
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(_sessionService.Company.Language.Code);
            }

            var homePage = Container.Resolve<HomePage>();
            _mainNavigationPage = new CustomNavigationPage(homePage);
            // The navigation page is the subscriber, and each cart-button message pushes a newly
            // resolved CartPage onto it.
            MessagingCenter.Subscribe<NavigationPage>(_mainNavigationPage, CartService.MESSAGE_CART_BUTTON_CLICKED, (n) =>
            {
                _mainNavigationPage.PushAsync(Container.Resolve<CartPage>());
            });
            // Replacing MainPage takes the splash page out of view.
            Application.Current.MainPage = _mainNavigationPage;
        }
       
        private void DownloadNewVersion(string url)
        {
            // IsUpdating is set in the session before the browser opens the update URL; the open
            // is not awaited.
            _sessionService.IsUpdating = true;
            Browser.OpenAsync(url);
        }

        private string FormatStyle(MobileAppThemeDTO theme)
        {
            // Theme values are inserted after a '#', so they are expected as bare hex digits: a
            // PriceTextColor of "FF0000" yields ".priceColor { color: #FF0000; }". The outline
            // class swaps the secondary pair, using the secondary background color for border and
            // text and the secondary text color as fill.
            return ".mainColor { background-color: #" + theme.MainActionBackgroundColor + "; color: #" + theme.MainActionTextColor + "; }" +
                ".primaryColor { background-color: #" + theme.PrimaryBackgroundColor + "; color: #" + theme.PrimaryTextColor + "; }" +
                ".secondaryColor { background-color: #" + theme.SecondaryBackgroundColor + "; color: #" + theme.SecondaryTextColor + "; }" +
                ".secondaryOutlineColor { border-color: #" + theme.SecondaryBackgroundColor + "; background-color: #" + theme.SecondaryTextColor + "; color: #" + theme.SecondaryBackgroundColor + "; }" +
                ".priceColor { color: #" + theme.PriceTextColor + "; }";
        }
    }
}

/*
 * Launch screen that loads company settings before anything else. On create it initializes the
 * container and resolves its services. Each resume asks the shop service for the company, passing
 * the company id, the platform and the installed version name. The reply is handled on the UI
 * thread: it offers or requires an app update, or applies the company's culture and opens home. On
 * failure it offers a retry that repeats the request. NoHistory keeps this screen out of the back
 * stack once the user leaves it.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

using ZXing.Mobile;
using Newtonsoft.Json;

using Magnet.Mobile;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;

using System.Threading;
using System.Globalization;

namespace Magnet.Mobile.Droid
{
    [Activity(Theme = "@style/Theme.Splash", MainLauncher=true, AlwaysRetainTaskState=true, NoHistory=true)]
    public class SplashScreen : BaseScreen
    {
        private IWaitingDialog _waitingDialog;
        private IMessageDialog _messageDialog;

        private ShopService _shopService;
        private CompanyService _companyService;
        private IUserService _userService;

        protected override void OnCreate(Bundle bundle) {
            base.OnCreate(bundle);

            // Runs unconditionally here, because the base class skips initialization for this
            // screen.
            Container.Initialize();

            _waitingDialog = Container.Resolve<IWaitingDialog>();
            _messageDialog = Container.Resolve<IMessageDialog>();

            _companyService = Container.Resolve<CompanyService>();
            _userService = Container.Resolve<IUserService>();
            _shopService = Container.Resolve<ShopService>();

            RequestWindowFeature(WindowFeatures.NoTitle);
            Window.SetBackgroundDrawableResource(ViewExtension.GetDrawableId(this, "background"));
            SetContentView(Resource.Layout.splash_screen);
        }

        protected override void OnResume() {
            LoadCompany();
            base.OnResume();
        }

        public void LoadCompany() {
            _waitingDialog.Show(this, Lang.Get(LangKey.LOADING_PROCESS));

            _shopService.GetCompany(
                _companyService.CompanyID,
                DeviceType.Android,
                PackageManager.GetPackageInfo(PackageName, 0).VersionName,
                HandleGetCompanyCompleted
            );
        }

        private void HandleGetCompanyCompleted(RestResponse<CompanyResponse> response) {
            RunOnUiThread(() => {
                _waitingDialog.Hide();
                // Success needs a completed request, a body and error code 0. Anything else falls
                // to the retry dialog, which calls LoadCompany again and can keep looping until a
                // load succeeds.
                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && (response.Data.ErrorCode == 0)) {
                    // The cart token is cleared on every successful load, before any update or
                    // navigation choice is made.
                    _userService.CartToken = String.Empty;

                    if (response.Data.Update != null && response.Data.Update.IsAvailable) {
                        // update şart
                        if (response.Data.Update.IsRequired) {
                            _messageDialog.Show(
                                this, 
                                Lang.Get(LangKey.NEW_VERSION),
                                Lang.Get(LangKey.NEW_VERSION_DOWNLOAD_REQUIRED),
                                Lang.Get(LangKey.OK),
                                () => {
                                    DownloadNewVersion(response.Data.Update.Url);
                                }
                            );
                        } else {
                            // update şart değil
                            _messageDialog.Confirm(
                                this, 
                                Lang.Get(LangKey.NEW_VERSION),
                                Lang.Get(LangKey.NEW_VERSION_DOWNLOAD_CONFIRMATION),
                                Lang.Get(LangKey.YES),
                                Lang.Get(LangKey.NO),
                                () => {
                                    DownloadNewVersion(response.Data.Update.Url);
                                },
                                () => {
                                    NavigateToHome(response.Data);
                                }
                            );
                        }
                    } else {
                        NavigateToHome(response.Data);
                    }
                } else {
                    _messageDialog.Show(
                        this, 
                        Lang.Get(LangKey.WARNING),
                        Lang.Get(LangKey.CONNECTION_ERROR),
                        Lang.Get(LangKey.TRY_AGAIN),
                        () => {
                            LoadCompany();
                        }
                    );
                } 
            });
        }

        private void NavigateToHome(CompanyResponse data) {
            // Kültür ayarlarını güncelle
            CultureInfo culture = new CultureInfo(data.Company.Language.Code.ToLowerInvariant());
            culture.NumberFormat.NumberDecimalSeparator = data.Company.NumberFormat.DecimalToken;
            culture.NumberFormat.NumberDecimalDigits = data.Company.NumberFormat.DecimalPlaces;
            culture.NumberFormat.NumberGroupSeparator = data.Company.NumberFormat.ThousandsToken;
            culture.DateTimeFormat.ShortDatePattern = data.Company.DateTimeFormat.ShortDateFormat;
            culture.DateTimeFormat.LongDatePattern = data.Company.DateTimeFormat.LongDateFormat;
            culture.DateTimeFormat.ShortTimePattern = data.Company.DateTimeFormat.ShortTimeFormat;
            culture.DateTimeFormat.LongTimePattern = data.Company.DateTimeFormat.LongTimeFormat;

            // Set on the current thread, which is the UI thread here because the handler runs
            // inside RunOnUiThread.
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
            SessionService.Company = data.Company;
            // A missing profile leaves in place any profile the user service already holds.
            if (data.Profile != null) {
                _userService.Profile = data.Profile;
            }
            // The home activity type comes from the container; it is the same type BaseScreen
            // checks for the hour-old refresh.
            var homeScreen = new Intent(this, Container.ResolveType<SliderHomeScreen>());
            StartActivity(homeScreen);
        }

        private void DownloadNewVersion(string url) {
            // Flags the session as updating, then opens the URL with an ActionView intent so the
            // system picks an app to view it.
            SessionService.IsUpdating = true;
            Android.Net.Uri uri = Android.Net.Uri.Parse(url);
            var intent = new Intent(Intent.ActionView, uri);
            StartActivity(intent);
        }
    }
}

/*
 * Runs a web-based payment inside a WebView and reports success or failure through
 * `RedirectPaymentCompleted`. On the first appearance it loads the checkout's redirect URL. It
 * then watches each finished navigation for the success URL, the fail URL or a load error. Once a
 * navigation has finished, `_paymentPageLoaded` makes any later appearance ask the server for the
 * order status instead of reloading the page. The cancel button, the web results and the status
 * check all close through `PaymentCompleted`, which pops the page and raises the event on the main
 * thread.
 */
using System;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    public partial class RedirectPaymentPage : ContentPage
    {
		private IWaitingDialog _waitingDialog;
        private ShopService _shopService;
        private ISessionService _sessionService;
        private CheckoutResponse _checkoutResponse;
        /// <summary>
        /// This is set by the first finished navigation, even a failed one. From then on
        /// `OnAppearing` queries the order status instead of loading the URL again.
        /// </summary>
        private bool _paymentPageLoaded;

        public event RedirectPaymentCompletedHandler RedirectPaymentCompleted;

        public RedirectPaymentPage(IWaitingDialog waitingDialog, ShopService shopService, ISessionService sessionService, CheckoutResponse checkoutResponse)
		{
			InitializeComponent();

			_waitingDialog = waitingDialog;
            _shopService = shopService;
            _sessionService = sessionService;
            _checkoutResponse = checkoutResponse;

            InitializeViewControls();
		}
        public void OnRedirectPaymentCompleted(bool isSuccess)
        {
            RedirectPaymentCompleted?.Invoke(this, isSuccess);
        }

        private void InitializeViewControls()
		{
            Title = Lang.Get(LangKey.PAYMENT);
            // With the back button hidden, the user leaves through Cancel or the web result. A
            // hardware back press is still handled in `OnBackButtonPressed`.
            NavigationPage.SetHasBackButton(this, false);

            var cancelButton = new ToolbarItem()
            {
                Text = Lang.Get(LangKey.CANCEL)
            };
            cancelButton.Clicked += (sender, e) =>
            {
                PaymentCompleted(false);
            };
            ToolbarItems.Add(cancelButton);

            MainWebView.Navigating += MainWebView_Navigating;
            MainWebView.Navigated += MainWebView_Navigated;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (!_paymentPageLoaded)
            {
                // The waiting dialog is hidden again in `MainWebView_Navigated` once the first
                // navigation finishes.
                _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));

                MainWebView.Source = _checkoutResponse.RedirectPayment.RedirectUrl;
            }
            else
            {
                // `HandleGetOrderStatus` hides this dialog whatever the response turns out to be.
                _waitingDialog.Show(this, Lang.Get(LangKey.PROCESSING));

                // Paid or Processing counts as success and Failed as failure. Any other status, a
                // null body, a nonzero error code or an incomplete request closes nothing, and the
                // page stays open.
                _shopService.GetOrderStatus(_sessionService.Company.ID, _checkoutResponse.OrderID, HandleGetOrderStatus);
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // This reports failure directly rather than through `PaymentCompleted`. The pop is
            // left to the default back handling via the base result.
            OnRedirectPaymentCompleted(false);

            return base.OnBackButtonPressed();
        }

        private void MainWebView_Navigating(object sender, WebNavigatingEventArgs e)
        {
            // On Android, URLs whose scheme does not start with "http" (for example "intent:") are
            // cancelled in the WebView and handed to the OS launcher. Both "http" and "https" pass
            // through.
            if (Device.RuntimePlatform == Device.Android && !e.Url.ToLowerInvariant().StartsWith("http"))
            {
                e.Cancel = true;

                // The launch is fire-and-forget. If no app can open the URL, nothing further
                // happens here.
                _ = Launcher.TryOpenAsync(e.Url);
            }
        }

        private void MainWebView_Navigated(object sender, WebNavigatedEventArgs e)
        {
            // The handler's work is marshalled to the main thread because it touches the dialog
            // and navigation.
            Device.BeginInvokeOnMainThread(() =>
            {
                _paymentPageLoaded = true;
                _waitingDialog.Hide();

                if (e.Result == WebNavigationResult.Success)
                {
                    // This is a case-insensitive prefix match, so the success URL followed by a
                    // query string (SuccessUrl + "?id=5") still matches.
                    if (e.Url.ToLowerInvariant().StartsWith(_checkoutResponse.RedirectPayment.SuccessUrl.ToLowerInvariant()))
                    {
                        // The page's full text must be exactly "OK" for success; any other text
                        // counts as failure. If the script task faults or is cancelled, nothing
                        // closes and the page stays open.
                        MainWebView.EvaluateJavaScriptAsync("document.documentElement.textContent").ContinueWith((task) =>
                        {
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                if (task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)
                                {
                                    if (task.Result == "OK")
                                    {
                                        PaymentCompleted(true);
                                    }
                                    else
                                    {
                                        PaymentCompleted(false);
                                    }
                                }
                            });
                        });
                    }
                    else if (e.Url.ToLowerInvariant().StartsWith(_checkoutResponse.RedirectPayment.FailUrl.ToLowerInvariant()))
                    {
                        // The fail URL closes the page with failure. Any other successful
                        // navigation, such as an intermediate payment page, leaves the page open.
                        PaymentCompleted(false);
                    }
                }
                else
                {
                    // Any navigation that does not succeed ends the payment as failed, including a
                    // load error on an intermediate page.
                    PaymentCompleted(false);
                }
            });
        }

        private void HandleGetOrderStatus(RestResponse<BaseResponse<OrderStatusDTO>> response)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // The dialog is hidden before any checks, so it never stays up after an incomplete
                // or error response.
                _waitingDialog.Hide();

                if (response.ResponseStatus == RestResponseStatus.Completed)
                {
                    BaseResponse<OrderStatusDTO> baseDTO = response.Data;
                    if (baseDTO != null && baseDTO.ErrorCode == 0)
                    {
                        OrderStatusDTO orderDTO = baseDTO.Data;

                        if (orderDTO.PaymentStatus == PaymentStatus.Paid || orderDTO.PaymentStatus == PaymentStatus.Processing)
                        {
                            PaymentCompleted(true);
                        }
                        else if (orderDTO.PaymentStatus == PaymentStatus.Failed)
                        {
                            PaymentCompleted(false);
                        }
                    }
                }
            });
        }

        private void PaymentCompleted(bool isSuccess)
        {
            // Both steps run on the main thread. The pop starts without being awaited, and the
            // event is raised right after it.
            Device.InvokeOnMainThreadAsync(() =>
            {
                Navigation.PopAsync(true);
                OnRedirectPaymentCompleted(isSuccess);
            });
        }
    }
}

/*
 * Runs a payment for an existing order inside a WebView and returns the outcome to the calling
 * activity. The order arrives as a JSON CheckoutResponse, from the intent extra or saved state,
 * and OnResume loads the create-payment page once. PayPalWebViewClient watches each finished page:
 * reaching the return address sends the page's text to PayPalJavaScriptInterface.ProcessHtml,
 * while the cancel address or a load error sends "FAIL". ProcessHtml and the back button both end
 * in FinishWithResult, which reports success as the inverse of IsCancelled together with the same
 * CheckoutResponse.
 */
using System;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Webkit;
using Magnet.Mobile;
using Magnet.Mobile.DTO;


namespace Magnet.Mobile.Droid
{
    [Activity]
    public class PayPalScreen : BaseScreen        
    {
        /// <summary>
        /// OnResume fills {0} with the order ID. PayPalWebViewClient.OnPageFinished matches the
        /// return and cancel addresses as case-insensitive prefixes, so trailing query strings
        /// still match.
        /// </summary>
        private static string PAYPAL_CREATE_PAYMENT_URL = "http://payment.ordering.example/PayPal/CreatePayment?orderID={0}";
        private static string PAYPAL_RETURN_URL = "http://payment.ordering.example/PayPal/PaymentAuthorized";
        private static string PAYPAL_CANCEL_URL = "http://payment.ordering.example/PayPal/PaymentCancelled";

        /// <summary>
        /// Passed to SetResult as the result code itself instead of a standard OK, so callers
        /// recognise this screen by comparing resultCode with 5001.
        /// </summary>
        public static int PayPalResultCode = 5001;
        public static string PayPalExtraIsSuccessName = "PayPalIsSuccess";
        public static string PayPalExtraResponseName = "PayPalResponse";

        private IWaitingDialog _waitingDialog;
        private IJsonHelper _jsonHelper;

        /// <summary>
        /// Nothing here resets it to false, so once set any later "OK" from the page is ignored.
        /// The back button sets it, and so does any page text other than "OK".
        /// </summary>
        private bool _isCancelled;
        protected bool IsCancelled
        {
            get
            {
                return _isCancelled;
            }
            set
            {
                _isCancelled = value;
            }
        }

        private CheckoutResponse _checkoutResponse;

        private PayPalWebViewClient _webViewClient;
        private WebView _payPalWebView;
        
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _waitingDialog = Container.Resolve<IWaitingDialog>();
            _jsonHelper = Container.Resolve<IJsonHelper>();
                       
            if (bundle != null)
            {
                _checkoutResponse = _jsonHelper.DeserializeObject<CheckoutResponse>(bundle.GetString("checkoutResponse"));
            }
            else
            {
                // The caller must supply the CheckoutResponse JSON under the "checkoutResponse"
                // extra; OnResume reads its OrderID.
                _checkoutResponse = _jsonHelper.DeserializeObject<CheckoutResponse>(Intent.GetStringExtra("checkoutResponse"));
            }

            Window.SetBackgroundDrawableResource(this.GetDrawableId("background"));
            SetContentView(Resource.Layout.paypal_screen);

            ViewDidLoad();
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutString("checkoutResponse", _jsonHelper.SerializeObject(_checkoutResponse));
        }

        public void ViewDidLoad()
        {
            Title = Lang.Get(LangKey.RedirectingToPayPal);
            InitializeViewControls();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            return base.OnCreateOptionsMenu(menu);
        }

        private void InitializeViewControls()
        {
            _webViewClient = new PayPalWebViewClient(_waitingDialog);

            _payPalWebView = FindViewById<WebView>(this.GetId("PayPalScreenPayPalWebView"));
            // JavaScript must be enabled for the javascript: URLs injected by PayPalWebViewClient
            // to run. The interface name "HtmlViewer" must match the name those scripts call.
            _payPalWebView.Settings.JavaScriptEnabled = true;
            _payPalWebView.AddJavascriptInterface(new PayPalJavaScriptInterface(this), "HtmlViewer");
            _payPalWebView.SetWebViewClient(_webViewClient);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // A null Url means nothing has been loaded yet, so the payment is created on the first
            // resume only, not each time the activity returns to the front.
            if (_payPalWebView.Url == null)
            {
                _waitingDialog.Show(this, Lang.Get(LangKey.MessagePleaseWait));

                _payPalWebView.LoadUrl(string.Format(PAYPAL_CREATE_PAYMENT_URL, _checkoutResponse.OrderID));
            }
        }

        protected void FinishWithResult()
        {
            var intent = new Intent();
            // The result carries PayPalIsSuccess as !_isCancelled and PayPalResponse as the
            // CheckoutResponse serialised to JSON again.
            intent.PutExtra(PayPalExtraIsSuccessName, !_isCancelled);            
            intent.PutExtra(PayPalExtraResponseName, _jsonHelper.SerializeObject(_checkoutResponse));
            SetResult((Result)PayPalResultCode, intent);
            Finish();
        }

        public override void OnBackPressed()
        {
            _isCancelled = true;
            FinishWithResult();
        }

        public class PayPalJavaScriptInterface : Java.Lang.Object
        {
            private PayPalScreen _payPalScreen;

            public PayPalJavaScriptInterface(PayPalScreen payPalScreen)
            {
                _payPalScreen = payPalScreen;
            }

            /// <summary>
            /// Export makes this method callable from page script as HtmlViewer.processHtml.
            /// </summary>
            [Java.Interop.Export("processHtml")]
            public void ProcessHtml(Java.Lang.String html)
            {
                var result = html.ToString();
                // Only the exact text "OK" counts as success. Any other text, including "FAIL",
                // marks the payment cancelled before finishing.
                if (result == "OK")
                {
                    if (!_payPalScreen.IsCancelled)
                    {
                        _payPalScreen.FinishWithResult();
                    }
                }
                else
                {
                    _payPalScreen.IsCancelled = true;
                    _payPalScreen.FinishWithResult();
                }
            }
        }


        public class PayPalWebViewClient : WebViewClient
        {
            private IWaitingDialog _waitingDialog;

            public PayPalWebViewClient(IWaitingDialog waitingDialog)
            {
                _waitingDialog = waitingDialog;
            }

            public override void OnPageFinished(WebView view, string url)
            {
                if (_waitingDialog != null)
                {
                    _waitingDialog.Hide();
                }

                // Only the return and cancel pages trigger a script; every other page simply
                // finishes loading.
                if (url.ToLowerInvariant().StartsWith(PAYPAL_RETURN_URL.ToLowerInvariant()))
                {
                    // Reads the whole document as text through textContent, so the return page's
                    // text must be exactly "OK" to count as success.
                    view.LoadUrl("javascript:HtmlViewer.processHtml(document.documentElement.textContent);");
                }
                else if (url.ToLowerInvariant().StartsWith(PAYPAL_CANCEL_URL.ToLowerInvariant()))
                {
                    view.LoadUrl("javascript:HtmlViewer.processHtml('FAIL');");
                }
                else
                {
                    base.OnPageFinished(view, url);
                }
            }

            /// <summary>
            /// Any load error hides the spinner and reports failure through the same script path as
            /// a cancel.
            /// </summary>
            public override void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl)
            {
                if (_waitingDialog != null)
                {
                    _waitingDialog.Hide();
                }
                view.LoadUrl("javascript:HtmlViewer.processHtml('FAIL');");
            }
        }
    }
}

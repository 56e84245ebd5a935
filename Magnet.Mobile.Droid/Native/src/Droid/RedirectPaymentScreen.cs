/*
 * Runs a web-based payment: it loads the checkout response's redirect URL in a WebView and reports
 * success or cancellation to the caller. The WebView client checks every finished page. On a URL
 * starting with the success URL it sets its success flag and has the page send its text to the
 * JavaScript interface registered as "HtmlViewer". A fail URL or a load error sends 'FAIL'.
 * ProcessHtml then ends the screen: "OK" on a success page finishes as success, and any other text
 * marks it cancelled first. Back also cancels. Every exit goes through FinishWithResult, which
 * returns the negated cancel flag and the checkout response as JSON.
 */
using System;

using Android.App;
using Android.OS;
using Android.Content;
using Android.Runtime;
using Android.Widget;
using Android.Webkit;
using Android.Graphics;

using Magnet.Mobile.DTO;

namespace Magnet.Mobile.Droid
{
    [Activity]
    public class RedirectPaymentScreen : BaseScreen
    {
		/// <summary>
		/// Custom result code sent with every finish, whether the payment succeeded or was
		/// cancelled.
		/// </summary>
		public static int RedirectPaymentResultCode = 5001;
		public static string RedirectPaymentExtraIsSuccessName = "RedirectPaymentIsSuccess";
		public static string RedirectPaymentExtraResponseName = "RedirectPaymentResponse";

		private IWaitingDialog _waitingDialog;

		private IJsonHelper _jsonHelper;

		/// <summary>
		/// Set by Back or by any page text other than "OK". FinishWithResult reports its negation
		/// as the success extra.
		/// </summary>
		private bool _isCancelled;
		protected bool IsCancelled {
			get { return _isCancelled; }
			set { _isCancelled = value; }
		}

		private CheckoutResponse _checkoutResponse;
		private RedirectPaymentWebViewClient _webViewClient;
		private WebView _mainWebView;
		/// <summary>
		/// Not saved in OnSaveInstanceState, so a recreated activity starts at false and loads the
		/// redirect URL again.
		/// </summary>
		private bool _isRedirectUrlLoaded;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			_waitingDialog = Container.Resolve<IWaitingDialog> ();
			_jsonHelper = Container.Resolve<IJsonHelper> ();

			if (bundle != null) {
				_checkoutResponse = _jsonHelper.DeserializeObject<CheckoutResponse> (bundle.GetString ("checkoutResponse"));
			} else {
				_checkoutResponse = _jsonHelper.DeserializeObject<CheckoutResponse> (this.Intent.GetStringExtra ("checkoutResponse"));
			}

            Window.SetBackgroundDrawableResource(ViewExtension.GetDrawableId(this, "background"));
            SetContentView (Resource.Layout.redirect_payment_screen);

			this.ViewDidLoad ();
		}

		protected override void OnSaveInstanceState (Bundle outState)
		{
			outState.PutString ("checkoutResponse", _jsonHelper.SerializeObject (_checkoutResponse));
			base.OnSaveInstanceState (outState);
		}

		public void ViewDidLoad ()
		{
			this.Title = Lang.Get (LangKey.PAYMENT);
			this.InitializeViewControls ();
		}

		private void InitializeViewControls ()
		{
			_webViewClient = new RedirectPaymentWebViewClient (_waitingDialog, _checkoutResponse);

			_mainWebView = FindViewById<WebView> (Resource.Id.RedirectPaymentScreenMainWebView);
			// Needed because both the exported processHtml call and the "javascript:" URLs loaded
			// by the client run as script in the page.
			_mainWebView.Settings.JavaScriptEnabled = true;
			// The name "HtmlViewer" must match the object name used in the client's "javascript:"
			// URLs.
			_mainWebView.AddJavascriptInterface (new RedirectPaymentJavaScriptInterface (this), "HtmlViewer");
			_mainWebView.SetWebViewClient (_webViewClient);
		}

		protected override void OnResume ()
		{
			base.OnResume ();

			// Loads the redirect URL only once, so returning to this screen keeps the current page.
			if (!_isRedirectUrlLoaded) {
				_isRedirectUrlLoaded = true;
				// The client hides this dialog in OnPageFinished or OnReceivedError.
				_waitingDialog.Show (this, Lang.Get (LangKey.LOADING_PROCESS));
				_mainWebView.LoadUrl(_checkoutResponse.RedirectPayment.RedirectUrl);
			}
		}

		protected void FinishWithResult ()
		{
			var intent = new Intent ();
			// Success is the inverse of the cancel flag. An "OK" success page leaves _isCancelled
			// false, so true is sent.
			intent.PutExtra (RedirectPaymentExtraIsSuccessName, !_isCancelled);
			intent.PutExtra (RedirectPaymentExtraResponseName, _jsonHelper.SerializeObject (_checkoutResponse));

			SetResult ((Result)RedirectPaymentResultCode, intent);
			Finish ();
		}

		public override void OnBackPressed ()
		{
			// Back always counts as a cancel, even if the success page is already showing.
			_isCancelled = true;
			this.FinishWithResult ();
		}

		public class RedirectPaymentJavaScriptInterface : Java.Lang.Object
		{
			private RedirectPaymentScreen _redirectPaymentScreen;
			public RedirectPaymentJavaScriptInterface (RedirectPaymentScreen redirectPaymentScreen)
			{
				_redirectPaymentScreen = redirectPaymentScreen;
			}

			/// <summary>
			/// Exposes the method to page script as HtmlViewer.processHtml. WebView calls it on a
			/// background thread, which is why the client's flag it reads is volatile.
			/// </summary>
			[Java.Interop.Export ("processHtml")]
			public void ProcessHtml (Java.Lang.String html)
			{
				// The comparison is exact, so text such as "OK\n" or " OK" falls into the failure
				// branch and cancels.
				if (html.ToString () == "OK") {
					var webViewClient = _redirectPaymentScreen._webViewClient;
					// An "OK" that arrives while the current page is not the success page is
					// ignored, and the screen stays open.
					if (webViewClient == null || !webViewClient.IsSuccessPageLoaded) {
						return;
					}
					// If Back already cancelled and finished, no second finish is attempted.
					if (!_redirectPaymentScreen.IsCancelled) {
						_redirectPaymentScreen.FinishWithResult ();
					}
				} else {
					_redirectPaymentScreen.IsCancelled = true;
					_redirectPaymentScreen.FinishWithResult ();
				}
			}
		}

		public class RedirectPaymentWebViewClient : WebViewClient
		{
			private IWaitingDialog _waitingDialog;
			private CheckoutResponse _checkoutResponse;
			/// <summary>
			/// Written in the client's page callbacks and read from the JavaScript bridge thread in
			/// ProcessHtml.
			/// </summary>
			private volatile bool _isSuccessPageLoaded;

			internal bool IsSuccessPageLoaded {
				get { return _isSuccessPageLoaded; }
			}

			public RedirectPaymentWebViewClient (IWaitingDialog waitingDialog, CheckoutResponse checkoutResponse)
			{
				this._waitingDialog = waitingDialog;
				this._checkoutResponse = checkoutResponse;
			}

			public override void OnPageStarted (WebView view, string url, Bitmap favicon)
			{
				// Reset on every navigation so the flag describes only the current page.
				_isSuccessPageLoaded = false;
				base.OnPageStarted (view, url, favicon);
			}

			public override void OnPageFinished (WebView view, string url)
			{
				if (_waitingDialog != null) {
					_waitingDialog.Hide ();
				} 

				// This is a case-insensitive prefix match, so the success URL followed by a query
				// string (e.g. "?id=5") still matches. Success is checked before fail.
				if (url.StartsWith (_checkoutResponse.RedirectPayment.SuccessUrl, StringComparison.OrdinalIgnoreCase)) {
					_isSuccessPageLoaded = true;
					// Sends the whole document's text. Only exactly "OK" counts as success in
					// ProcessHtml.
					view.LoadUrl ("javascript:HtmlViewer.processHtml(document.documentElement.textContent);");
				} else if (url.StartsWith (_checkoutResponse.RedirectPayment.FailUrl, StringComparison.OrdinalIgnoreCase)) {
					view.LoadUrl ("javascript:HtmlViewer.processHtml('FAIL');");
				} else {
					base.OnPageFinished (view, url);
				}
			}

			public override void OnReceivedError (WebView view, [GeneratedEnum] ClientError errorCode, string description, string failingUrl)
			{
				if (_waitingDialog != null) {
					_waitingDialog.Hide ();
				}
					
				// Any load error is reported as 'FAIL', which ends the screen as cancelled.
				view.LoadUrl ("javascript:HtmlViewer.processHtml('FAIL');");
			}
		}
    }
}

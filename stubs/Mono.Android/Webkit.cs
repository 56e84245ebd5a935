// Stand-in for Mono.Android's Android.Webkit namespace: a web view, its client and JavaScript interfaces. The page is
// loaded and shown by the device's browser (stubs/AndroidDevice/Browser.cs), which sets Engine: LoadUrl hands it the
// URL (or the "javascript:" to run on the page), and it calls the client as the page loads.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Views;

namespace Android.Webkit
{
    public class WebView : View
    {
        public WebView(Context context) : base(context) { }

        /// <summary>The browser engine that loads a web view's URLs.</summary>
        public static Action<WebView, string> Engine { get; set; }

        public WebSettings Settings { get; } = new WebSettings();
        public WebViewClient WebViewClient { get; private set; } = new WebViewClient();
        public string Url { get; set; }

        /// <summary>The objects the page's JavaScript reaches by name; their [Export] methods are its functions.</summary>
        public Dictionary<string, Java.Lang.Object> JavascriptInterfaces { get; } = new Dictionary<string, Java.Lang.Object>();

        public void SetWebViewClient(WebViewClient client) => WebViewClient = client;

        public void AddJavascriptInterface(Java.Lang.Object obj, string interfaceName) => JavascriptInterfaces[interfaceName] = obj;

        public void LoadUrl(string url) => Engine?.Invoke(this, url);
    }

    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon) { }
        public virtual void OnPageFinished(WebView view, string url) { }
        public virtual void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl) { }
    }

    public enum ClientError { Connect = -6 }
}

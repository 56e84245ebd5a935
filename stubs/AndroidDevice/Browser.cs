// The phone's web view: Android's WebView, behind a Forms WebView (which has no renderer here) or used by a native
// screen. It loads the view's URL over HTTP into a DOM (AngleSharp, its scripts run by AngleSharp.Js). For a Forms
// WebView, once it is on the screen, it raises Navigating (which may cancel the load) and Navigated as Forms' Android
// renderer does, and runs what EvaluateJavaScriptAsync asks on the page. For a native WebView it is the engine behind
// LoadUrl: it tells the view's client the page started and finished (or failed), runs a "javascript:" URL on the page,
// whose scripts reach the view's JavaScript interfaces (their [Export] methods, called on a worker thread as Android's
// JavaBridge thread calls them). The screen shows the page's text and links under the WebView; a tapped link is followed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Android.App;
using AngleSharp;
using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using AngleSharp.Js;
using AngleSharp.Scripting;
using Xamarin.Forms;
using NativeWebView = Android.Webkit.WebView;

namespace AndroidDevice
{
    class Browser
    {
        static readonly ConditionalWeakTable<object, Browser> _browsers = new ConditionalWeakTable<object, Browser>();
        static readonly HttpClient _http = new HttpClient();
        readonly IBrowsingContext _context = BrowsingContext.New(Configuration.Default.WithJs());
        readonly WebView _view;
        readonly NativeWebView _native;
        IDocument _page;
        string _url;

        /// <summary>The page's text and links in document order, as labels; a link's label follows it when tapped.</summary>
        public List<Label> Content { get; private set; } = new List<Label>();

        public static Browser Of(WebView view) => _browsers.GetValue(view, v => new Browser((WebView)v));

        public static Browser Of(NativeWebView view) => _browsers.GetValue(view, v => new Browser((NativeWebView)v));

        /// <summary>Gives each WebView under the element its browser, as the renderers do when a page is shown.</summary>
        public static void Attach(Xamarin.Forms.Element element)
        {
            if (element is WebView view)
                Of(view);
            foreach (var child in ((IElementController)element).LogicalChildren)
                Attach(child);
        }

        Browser(WebView view)
        {
            _view = view;
            view.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == WebView.SourceProperty.PropertyName && _view.Source is UrlWebViewSource source && source.Url != _url)
                    Load(source.Url);
            };
            ((IWebViewController)view).EvaluateJavaScriptRequested += script => Task.FromResult(_page?.ExecuteScript(script)?.ToString());
            if (view.Source is UrlWebViewSource url)
                Load(url.Url);
        }

        Browser(NativeWebView view) { _native = view; }

        /// <summary>Loads the URL unless a Navigating handler cancels it; Navigated (a native view's client: OnPageFinished,
        /// after OnReceivedError when it failed) follows with the result.</summary>
        public void Load(string url)
        {
            if (_native != null && url.StartsWith("javascript:"))
            {
                _page?.ExecuteScript(url.Substring("javascript:".Length));
                return;
            }
            var controller = (IWebViewController)_view;
            var navigating = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, new UrlWebViewSource { Url = url }, url);
            controller?.SendNavigating(navigating);
            if (navigating.Cancel)
                return;
            _url = url;
            _native?.WebViewClient.OnPageStarted(_native, url, null);
            ActivityThread.RunInBackground(() =>
            {
                IDocument page = null;
                try
                {
                    using var reply = _http.GetAsync(url).GetAwaiter().GetResult();
                    var html = reply.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    if (reply.IsSuccessStatusCode)
                        page = _context.OpenAsync(r => r.Content(html).Address(url)).GetAwaiter().GetResult();
                }
                catch (HttpRequestException) { }
                // A native view shows its error page, on which scripts still run.
                bool failed = page == null;
                if (failed && _native != null)
                    page = _context.OpenAsync(r => r.Content("<html><body>Webpage not available</body></html>").Address(url)).GetAwaiter().GetResult();
                ActivityThread.Post(() =>
                {
                    _page = page;
                    Content = Labels(page).ToList();
                    if (_native != null)
                        Loaded(url, page, failed);
                    else
                    {
                        ((IElementController)_view).SetValueFromRenderer(WebView.SourceProperty, new UrlWebViewSource { Url = url });
                        controller.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, new UrlWebViewSource { Url = url }, url,
                            page != null ? WebNavigationResult.Success : WebNavigationResult.Failure));
                    }
                });
            });
        }

        /// <summary>The native view's page is in: its scripts get the view's JavaScript interfaces, its client hears of it.</summary>
        void Loaded(string url, IDocument page, bool failed)
        {
            _native.Url = url;
            if (_native.Settings.JavaScriptEnabled)
            {
                var engine = _context.GetService<JsScriptingService>().GetOrCreateJint(page);
                foreach (var (name, target) in _native.JavascriptInterfaces)
                    engine.SetValue(name, target.GetType().GetMethods()
                        .Where(m => m.GetCustomAttribute<Java.Interop.ExportAttribute>() != null)
                        .ToDictionary(m => m.GetCustomAttribute<Java.Interop.ExportAttribute>().Name, m => (object)(Action<object>)(value =>
                            ActivityThread.RunInBackground(() => m.Invoke(target, new object[] { new Java.Lang.String(value?.ToString()) })))));
            }
            if (failed)
                _native.WebViewClient.OnReceivedError(_native, Android.Webkit.ClientError.Connect, "net::ERR_CONNECTION_FAILED", url);
            _native.WebViewClient.OnPageFinished(_native, url);
        }

        IEnumerable<Label> Labels(IDocument page)
        {
            IElement last = null;
            foreach (var text in page?.Body?.Descendants<IText>() ?? Enumerable.Empty<IText>())
            {
                var anchor = text.ParentElement?.Closest("a[href]") as IHtmlAnchorElement;
                if (string.IsNullOrWhiteSpace(text.Data) || (anchor != null && anchor == last))
                    continue;
                last = anchor;
                var label = new Label { Text = (anchor?.TextContent ?? text.Data).Trim(), StyleId = anchor?.Id };
                if (anchor != null)
                    label.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => Load(anchor.Href)) });
                yield return label;
            }
        }
    }
}

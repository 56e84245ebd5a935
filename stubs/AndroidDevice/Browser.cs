// The phone's web view: Android's WebView behind a Forms WebView, which has no renderer here. Once a WebView is on the
// screen it loads the WebView's URL over HTTP into a DOM (AngleSharp, its scripts run by AngleSharp.Js), raising Navigating
// (which may cancel the load) and Navigated as Forms' Android renderer does, and runs what EvaluateJavaScriptAsync asks on
// the page. The screen shows the page's text and links under the WebView; a tapped link is followed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Android.App;
using AngleSharp;
using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using AngleSharp.Js;
using Xamarin.Forms;

namespace AndroidDevice
{
    class Browser
    {
        static readonly ConditionalWeakTable<WebView, Browser> _browsers = new ConditionalWeakTable<WebView, Browser>();
        static readonly HttpClient _http = new HttpClient();
        readonly IBrowsingContext _context = BrowsingContext.New(Configuration.Default.WithJs());
        readonly WebView _view;
        IDocument _page;
        string _url;

        /// <summary>The page's text and links in document order, as labels; a link's label follows it when tapped.</summary>
        public List<Label> Content { get; private set; } = new List<Label>();

        public static Browser Of(WebView view) => _browsers.GetValue(view, v => new Browser(v));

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

        /// <summary>Loads the URL unless a Navigating handler cancels it; Navigated follows with the result.</summary>
        void Load(string url)
        {
            var controller = (IWebViewController)_view;
            var navigating = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, new UrlWebViewSource { Url = url }, url);
            controller.SendNavigating(navigating);
            if (navigating.Cancel)
                return;
            _url = url;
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
                ActivityThread.Post(() =>
                {
                    _page = page;
                    Content = Labels(page).ToList();
                    ((IElementController)_view).SetValueFromRenderer(WebView.SourceProperty, new UrlWebViewSource { Url = url });
                    controller.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, new UrlWebViewSource { Url = url }, url,
                        page != null ? WebNavigationResult.Success : WebNavigationResult.Failure));
                });
            });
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

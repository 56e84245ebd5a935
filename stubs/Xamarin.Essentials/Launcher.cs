// Stand-in for Xamarin.Essentials' Launcher, Browser, Email and PhoneDialer: the device opens
// nothing outside the app; it prints what it would open as one line, `OPEN <kind> <target>`.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        /// <summary>Android has an app for every absolute URI: the browser takes what no other app does.</summary>
        public static Task<bool> CanOpenAsync(string uri)
        {
            return Task.FromResult(Uri.TryCreate(uri, UriKind.Absolute, out _));
        }

        public static Task OpenAsync(string uri)
        {
            return OpenAsync(new Uri(uri));
        }

        public static Task OpenAsync(Uri uri)
        {
            // The app that takes a URI on Android: by its scheme, and Maps and Play Store by their links.
            switch (uri.Scheme.ToLowerInvariant())
            {
                case "tel":
                    PhoneDialer.Open(Uri.UnescapeDataString(uri.AbsoluteUri.Substring(4)));
                    break;
                case "mailto":
                    Outside.Open("email", uri.AbsoluteUri);
                    break;
                case "geo":
                    Outside.Open("map", uri.AbsoluteUri);
                    break;
                case "market":
                    Outside.Open("store", uri.AbsoluteUri);
                    break;
                default:
                    var host = uri.Host.ToLowerInvariant();
                    Outside.Open(host == "maps.google.com" ? "map" : host == "play.google.com" ? "store" : "browser", uri.AbsoluteUri);
                    break;
            }
            return Task.CompletedTask;
        }

        public static async Task<bool> TryOpenAsync(string uri)
        {
            if (!await CanOpenAsync(uri))
                return false;
            await OpenAsync(uri);
            return true;
        }
    }

    public static class Browser
    {
        public static Task OpenAsync(string uri)
        {
            Outside.Open("browser", new Uri(uri).AbsoluteUri);
            return Task.CompletedTask;
        }
    }

    public class EmailMessage
    {
        public List<string> To { get; set; } = new List<string>();
        public string Subject { get; set; }
        public string Body { get; set; }
    }

    public static class Email
    {
        /// <summary>
        /// Xamarin.Essentials throws FeatureNotSupportedException when the phone has no mail app;
        /// this stub makes no such check and always prints the mailto link, with the subject and
        /// body escaped into its query.
        /// </summary>
        public static Task ComposeAsync(EmailMessage message)
        {
            var fields = new[] { ("subject", message.Subject), ("body", message.Body) }
                .Where(f => !string.IsNullOrEmpty(f.Item2))
                .Select(f => f.Item1 + "=" + Uri.EscapeDataString(f.Item2));
            var to = string.Join(",", message.To);
            var query = string.Join("&", fields);
            Outside.Open("email", "mailto:" + to + (query.Length > 0 ? "?" + query : ""));
            return Task.CompletedTask;
        }
    }

    public static class PhoneDialer
    {
        public static void Open(string number)
        {
            if (string.IsNullOrWhiteSpace(number))
                throw new ArgumentNullException(nameof(number));
            Outside.Open("dialer", number.Trim());
        }
    }

    internal static class Outside
    {
        public static void Open(string kind, string target)
        {
            Console.WriteLine("OPEN " + kind + " " + target);
        }
    }
}

// Stand-in for Square.OkHttp (OkHttp 2): the calls the app makes, doing the HTTP with System.Net.Http. A call's
// callback runs on a worker thread. The device's DEVICE_HOSTS setting ("host=base,...") points a host's URLs at
// another base, e.g. the production API's at the backend on this machine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using Android.App;
using Java.IO;
using Java.Util.Concurrent;

namespace Square.OkHttp
{
    public class OkHttpClient : Java.Lang.Object
    {
        internal long ConnectMillis = 10000, ReadMillis = 10000, WriteMillis = 10000;

        /// <summary>
        /// Each timeout is kept in whole milliseconds and only takes effect when Execute builds its
        /// HttpClient, so a change reaches calls that run after it and not those already running.
        /// </summary>
        public void SetConnectTimeout(long timeout, TimeUnit unit) => ConnectMillis = unit.ToMillis(timeout);
        public void SetReadTimeout(long timeout, TimeUnit unit) => ReadMillis = unit.ToMillis(timeout);
        public void SetWriteTimeout(long timeout, TimeUnit unit) => WriteMillis = unit.ToMillis(timeout);

        public Call NewCall(Request request) => new Call(this, request);
    }

    public interface ICallback
    {
        void OnFailure(Request request, IOException e);
        void OnResponse(Response response);
    }

    public class Call : Java.Lang.Object
    {
        readonly OkHttpClient _client;
        readonly Request _request;

        internal Call(OkHttpClient client, Request request) { _client = client; _request = request; }

        public void Enqueue(ICallback responseCallback) => ActivityThread.RunInBackground(() =>
        {
            Response response;
            try
            {
                response = Execute();
            }
            catch (Exception e) when (e is HttpRequestException || e is OperationCanceledException)
            {
                responseCallback.OnFailure(_request, e is OperationCanceledException ? new Java.Net.SocketTimeoutException("timeout") : new IOException(e.Message));
                return;
            }
            responseCallback.OnResponse(response);
        });

        Response Execute()
        {
            // A timeout of 0 means none, as in OkHttp.
            var handler = new SocketsHttpHandler();
            if (_client.ConnectMillis > 0)
                handler.ConnectTimeout = TimeSpan.FromMilliseconds(_client.ConnectMillis);
            using var http = new HttpClient(handler);
            // This stub caps the whole exchange at the sum of the three timeouts, whereas OkHttp
            // applies the read and write timeouts to each socket read or write, so a slow but
            // steady response can time out here and not in OkHttp.
            http.Timeout = _client.ReadMillis > 0 && _client.WriteMillis > 0
                ? TimeSpan.FromMilliseconds(_client.ConnectMillis + _client.ReadMillis + _client.WriteMillis)
                : System.Threading.Timeout.InfiniteTimeSpan;
            var message = new HttpRequestMessage(new HttpMethod(_request.Method), Hosts.Map(_request.Url));
            message.Headers.UserAgent.ParseAdd("okhttp/2.7.5");
            if (_request.Body != null)
                message.Content = new StringContent(_request.Body.Content, Encoding.UTF8, _request.Body.ContentType);
            using var reply = http.Send(message);
            return new Response((int)reply.StatusCode, new ResponseBody(reply.Content.ReadAsStringAsync().GetAwaiter().GetResult()));
        }
    }

    static class Hosts
    {
        static readonly List<(string From, string To)> _map = (Environment.GetEnvironmentVariable("DEVICE_HOSTS") ?? "")
            .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
            .Select(entry => entry.Split('=', 2))
            .Where(pair => pair.Length == 2)
            .Select(pair => (pair[0], pair[1].TrimEnd('/')))
            .ToList();

        /// <summary>Replaces the scheme and authority of a URL of a mapped host with its base, keeping path and query.</summary>
        public static string Map(string url)
        {
            var host = new Uri(url).Host;
            foreach (var (from, to) in _map)
                if (string.Equals(from, host, StringComparison.OrdinalIgnoreCase))
                {
                    int path = url.IndexOf('/', url.IndexOf("://") + 3);
                    return to + (path >= 0 ? url.Substring(path) : "");
                }
            return url;
        }
    }

    public class Request : Java.Lang.Object
    {
        internal string Url, Method = "GET";
        internal RequestBody Body;

        public class Builder
        {
            readonly Request _request = new Request();

            public Builder Url(string url)
            {
                if (!Uri.TryCreate(url, UriKind.Absolute, out var uri) || (uri.Scheme != "http" && uri.Scheme != "https"))
                    throw new Java.Lang.IllegalArgumentException("unexpected url: " + url);
                _request.Url = url;
                return this;
            }

            /// <summary>
            /// Does nothing here, so calling Get after Post leaves the request a POST, while
            /// OkHttp's get() sets the method back to GET and drops the body.
            /// </summary>
            public Builder Get() => this;

            public Builder Post(RequestBody body)
            {
                _request.Method = "POST";
                _request.Body = body;
                return this;
            }

            /// <summary>
            /// Returns the builder's own Request, so later builder calls change a request already
            /// built, whereas OkHttp makes a new Request on each build().
            /// </summary>
            public Request Build() => _request.Url != null ? _request : throw new Java.Lang.IllegalArgumentException("url == null");
        }
    }

    public class RequestBody : Java.Lang.Object
    {
        internal string ContentType, Content;
    }

    public class FormEncodingBuilder
    {
        readonly List<string> _pairs = new List<string>();

        /// <summary>Name and value are taken as plain text: anything but letters, digits and "-._~*" is %-encoded.</summary>
        public FormEncodingBuilder Add(string name, string value)
        {
            _pairs.Add(Encode(name) + "=" + Encode(value));
            return this;
        }

        public RequestBody Build() => new RequestBody { ContentType = "application/x-www-form-urlencoded", Content = string.Join("&", _pairs) };

        static string Encode(string text)
        {
            var result = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(text))
            {
                char c = (char)b;
                if (char.IsAsciiLetterOrDigit(c) || "-._~*".IndexOf(c) >= 0)
                    result.Append(c);
                else
                    result.Append('%').Append(b.ToString("X2"));
            }
            return result.ToString();
        }
    }

    public class Response : Java.Lang.Object
    {
        readonly int _code;
        readonly ResponseBody _body;

        internal Response(int code, ResponseBody body) { _code = code; _body = body; }

        public bool IsSuccessful => _code >= 200 && _code < 300;

        public ResponseBody Body() => _body;
    }

    public class ResponseBody : Java.Lang.Object
    {
        readonly string _text;

        internal ResponseBody(string text) { _text = text; }

        /// <summary>
        /// Gives the same text on every call, while OkHttp's string() reads the body's stream to
        /// its end and closes it, so a second call fails there.
        /// </summary>
        public string String() => _text;

        /// <summary>The body is held in memory, so there is no stream to release.</summary>
        public void Close() { }
    }
}

/*
 * Sends form-style HTTP requests through OkHttp and hands typed results back through a callback.
 * ExecuteAsync builds either a GET with the parameters in the query string or a POST with them as
 * a form body, then queues the call. OkTaskCallback later turns the reply into a RestResponse,
 * reading the body as-is for string results and as JSON for any other type. When a callback is
 * given, a build error, network failure, non-success status or unreadable JSON reaches it as a
 * response with status Error rather than as an exception.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.Runtime;
using Java.Net;
using Java.Util.Concurrent;
using Square.OkHttp;
using IOException = Java.IO.IOException;
using ICallback = Square.OkHttp.ICallback;
using Magnet.Mobile.DTO;

namespace Magnet.Mobile.Droid
{
    public class RestClient : IRestClient
    {        
        private PlatformInfo _platformInfo;
        private IJsonHelper _jsonHelper;      
        
        /// <summary>
        /// The chosen base URL is joined directly to request.Resource with nothing between them, so
        /// any slash must be in one of the two.
        /// </summary>
        public string BaseUrl {get;set;}
        public string BaseSecureUrl {get;set;}
        public TimeSpan Timeout {get;set;} 

        public RestClient(PlatformInfo platformInfo, IJsonHelper jsonHelper)
        {
            _platformInfo = platformInfo;
            _jsonHelper = jsonHelper;
            Initialize();
        }

        private void Initialize()
        {
            // Timeout is zero on a new instance, so the constructor copies the platform's socket
            // timeout; the property can be changed afterwards.
            if (this.Timeout == TimeSpan.Zero) 
            {
                this.Timeout = _platformInfo.SocketTimeout;
            }
        }

        public void ExecuteAsync<T>(RestRequest request, Action<RestResponse<T>> callback,bool useSecure = false)
        {
            try 
            {
                var client = new OkHttpClient();
                // A new client per call means a change to Timeout applies from the next request.
                // Only whole seconds are used: Convert.ToInt64 rounds, so 15 s stays 15 and 0.4 s
                // becomes 0, which OkHttp treats as no timeout.
                client.SetConnectTimeout(Convert.ToInt64(Timeout.TotalSeconds), TimeUnit.Seconds);
                client.SetReadTimeout(Convert.ToInt64(Timeout.TotalSeconds), TimeUnit.Seconds);
                client.SetWriteTimeout(Convert.ToInt64(Timeout.TotalSeconds), TimeUnit.Seconds);
                Request.Builder okRequest = null;
                if (request.HttpMethod == HttpMethod.GET)
                {
                    // GetUrlEncodedString leaves a trailing '&', so {a=1, b=null} becomes
                    // "?a=1&b=&", and with no parameters the URL still ends in '?'.
                    okRequest =  new Request.Builder().Url($"{(useSecure ? BaseSecureUrl : BaseUrl)}{request.Resource}?{GetUrlEncodedString(request.Parameters)}").Get();
                }
                else if (request.HttpMethod == HttpMethod.POST)
                {
                    var formEncodingBuilder = new FormEncodingBuilder();
                    foreach (var parameter in request.Parameters)
                    {                        
                        // Add encodes keys and values before they go into the body.
                        formEncodingBuilder = formEncodingBuilder.Add(parameter.Key, parameter.Value != null ? parameter.Value.ToString() : string.Empty);    
                    }
                    okRequest = new Request.Builder().Url($"{(useSecure ? BaseSecureUrl : BaseUrl)}{request.Resource}").Post(formEncodingBuilder.Build());
                }
                // For a method other than GET or POST, okRequest stays null and this throws, which
                // the catch below reports as an Error response.
                var requestMessage = okRequest.Build();
                // Enqueue returns at once; the callback later runs on an OkHttp worker thread, so
                // callers that touch views must switch back to the UI thread.
                client.NewCall(requestMessage).Enqueue(new OkTaskCallback<T>(_jsonHelper, callback));
            }
            catch (System.Exception)
            {
                // Errors while building or queuing the call go through the same callback instead
                // of being thrown to the caller.
                if (callback != null)
                {
                    callback(new RestResponse<T>{ResponseStatus = RestResponseStatus.Error});
                }
            }
        }

        string GetUrlEncodedString(Dictionary<string, object> parameters)
        {
            string urlEnodedString = string.Empty;
            foreach (var item in parameters)
            {
                urlEnodedString += string.Format("{0}={1}&",System.Web.HttpUtility.UrlEncode(item.Key, Encoding.UTF8),
                                                            System.Web.HttpUtility.UrlEncode(item.Value != null ? item.Value.ToString() : string.Empty, Encoding.UTF8));
            }
            return urlEnodedString;
        }

        /// <summary>
        /// Bridges OkHttp's Java callback interface to the C# callback; deriving from
        /// Java.Lang.Object is what lets a managed class implement a Java interface.
        /// </summary>
        private class OkTaskCallback<T> : Java.Lang.Object, ICallback
        {
            private IJsonHelper _jsonHelper;
            private Action<RestResponse<T>> _callback;

            public OkTaskCallback(IJsonHelper jsonHelper, Action<RestResponse<T>> callback)
            {
                _jsonHelper = jsonHelper;
                _callback = callback;
            }

            public void OnResponse(Response response)
            {
                if (_callback != null)
                {
                    RestResponse<T> returningResponse = new RestResponse<T>();
                    try
                    {
                        if (response.IsSuccessful)
                        {
                            var dataString = response.Body().String();

                            returningResponse.ResponseStatus = RestResponseStatus.Completed;                       
                            if (typeof(T) == typeof(string)) 
                            {
                                returningResponse.Data = (T)Convert.ChangeType(dataString, typeof(T));
                            }
                            else
                            {                                                             
                                returningResponse.Data = _jsonHelper.DeserializeObject<T>(dataString);
                            }                         
                        }
                        else
                        {
                            returningResponse.ResponseStatus = RestResponseStatus.Error;
                            // The unread body of a failed response is closed here; on success,
                            // reading it with String() closes it.
                            response.Body().Close();
                        }
                    }
                    catch
                    {
                        // Covers body-reading and JSON errors, so a bad payload still reaches the
                        // caller as Error.
                        returningResponse.ResponseStatus = RestResponseStatus.Error;
                    }                    
                    _callback(returningResponse);
                }
            }

            public void OnFailure(Request request, IOException exception)
            {
                if (_callback != null)
                {
                    _callback(new RestResponse<T> { ResponseStatus = RestResponseStatus.Error });
                }
            }
        }
    }
}

/*
 * Sends REST requests against plain or secure base URLs with a timeout, returning results through
 * a callback.
 */
using System;

namespace Magnet.Mobile
{
    public interface IRestClient
    {
        string BaseUrl { get; set; }
        string BaseSecureUrl { get; set; }

        TimeSpan Timeout { get; set; }

        void ExecuteAsync<T>(RestRequest request, Action<RestResponse<T>> callback, bool useSecure = false);
    }
}

using System;

namespace Magnet.Mobile
{
    /// <summary>
    /// A custom interface for a rest client that makes asynchronous
    /// rest request.
    /// </summary>
    public interface IRestClient
    {
		/// <summary>
		/// Gets or sets the base URL.
		/// </summary>
		/// <value>The base URL.</value>
		string BaseUrl { get; set; }

		/// <summary>
		/// Gets or sets the base secure URL.
		/// </summary>
		/// <value>The base secure URL.</value>
		string BaseSecureUrl { get; set; }

		/// <summary>
		/// Gets or sets the timeout.
		/// </summary>
		/// <value>The timeout.</value>
		TimeSpan Timeout { get; set; }

		/// <summary>
		/// Executes the async request.
		/// </summary>
		/// <returns>The async.</returns>
		/// <param name="request">Request.</param>
		/// <param name="callback">Callback.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		void ExecuteAsync<T>(RestRequest request, Action<RestResponse<T>> callback, bool useSecure = false);
    }
}

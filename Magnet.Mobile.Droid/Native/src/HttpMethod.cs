namespace Magnet.Mobile
{
    /// <summary>
    /// Http method.
    /// </summary>
    public enum HttpMethod
    {
		/// <summary>
		/// Get
		/// </summary>
		GET = 0,

		/// <summary>
		/// Post
		/// </summary>
		POST = 1
	}
}

/*
 * Request methods a REST request can use: GET or POST.
 */
namespace Magnet.Mobile
{
    public enum HttpMethod
    {
        GET = 0,
        POST = 1,
    }
}

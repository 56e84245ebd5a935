/*
 * Declares per-user state as settable properties: session, device and cart tokens, a language
 * code, and a profile.
 */
using Magnet.Mobile.DTO;

namespace Magnet.Mobile.Services
{
    public interface IUserService
    {
        string SessionToken { get; set; }
        string DeviceToken { get; set; }
        string CartToken { get; set; }
        string LanguageCode { get; set; }
        ProfileDTO Profile { get; set; }
    }

}

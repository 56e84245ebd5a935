/*
 * Contract holding the user profile together with session, device and cart token strings.
 */
using Magnet.Mobile.DTO;

namespace Magnet.Mobile.Services
{
    public interface IUserService
    {      
        string SessionToken { get; set; }
        string DeviceToken { get; set; }
        string CartToken { get; set; }

        ProfileDTO Profile { get; set; }
    }
}

/*
 * Client platform, stored as a byte: 1 iPhone, 2 Android.
 */
namespace Magnet.Mobile.DTO
{
    public enum DeviceType:byte
    {
        iPhone = 1,
        Android = 2
    }
}

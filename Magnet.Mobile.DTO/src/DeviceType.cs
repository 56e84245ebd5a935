/*
 * Byte-backed device platform codes. The value 0 is not a defined member.
 */
namespace Magnet.Mobile.DTO
{
    public enum DeviceType : byte
    {
        iPhone = 1,

        Android = 2
    }
}

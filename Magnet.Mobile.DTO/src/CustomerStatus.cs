/*
 * Byte-backed account states numbered 1 to 3, so an unset value of 0 matches none.
 */
namespace Magnet.Mobile.DTO
{
    public enum CustomerStatus : byte
    {
        Active = 1,

        WaitingForEmailActivation = 2,

        WaitingForSmsActivation = 3
    }
}

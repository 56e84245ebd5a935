/*
 * Purpose of an SMS check: 1 registration, 2 lost password.
 */
namespace Magnet.Mobile.DTO
{
    public enum SmsValidationType : byte
    {
        Register = 1,
        LostPassword = 2
    }
}

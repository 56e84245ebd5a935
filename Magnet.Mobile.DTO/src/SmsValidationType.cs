/*
 * Byte-backed purpose of an SMS validation, using the same numbers as EmailValidationType.
 */
namespace Magnet.Mobile.DTO
{
    public enum SmsValidationType : byte
    {
        Register = 1,

        LostPassword = 2
    }
}

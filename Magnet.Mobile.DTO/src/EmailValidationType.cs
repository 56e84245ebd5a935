/*
 * Byte-backed purpose of an email validation: registering or a lost password.
 */
namespace Magnet.Mobile.DTO
{
    public enum EmailValidationType : byte
    {
        Register = 1,

        LostPassword = 2
    }
}

/*
 * Purpose of an e-mail check: 1 registration, 2 lost password.
 */
namespace Magnet.Mobile.DTO
{
    public enum EmailValidationType:byte
    {
        Register = 1,
        LostPassword = 2
    }
}

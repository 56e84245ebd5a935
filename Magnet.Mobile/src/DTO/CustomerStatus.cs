/*
 * Account states as bytes: 1 active, 2 awaiting e-mail activation, 3 awaiting SMS activation.
 */
namespace Magnet.Mobile.DTO
{
    public enum CustomerStatus:byte
    {
        Active = 1,
        WaitingForEmailActivation = 2,
        WaitingForSmsActivation = 3
    }
}

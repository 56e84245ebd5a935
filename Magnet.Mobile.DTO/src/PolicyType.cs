/*
 * Byte-backed kinds of policy document: terms, privacy and refund.
 */
namespace Magnet.Mobile.DTO
{
    public enum PolicyType : byte
    {
        TermsAndConditions = 1,

        Privacy = 2,

        Refund = 3
    }
}

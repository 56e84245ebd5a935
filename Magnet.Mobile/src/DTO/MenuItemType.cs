/*
 * Numbers the menu entries explicitly, so each keeps its value even if members are reordered.
 */
namespace Magnet.Mobile.DTO
{
    public enum MenuItemType
     {
        ContactUs = 1,
        Feedback = 2,
        MyAccount = 3,

        Language = 4,


        /// <summary>
        /// The policy entries start at 200, apart from the entries numbered 1 to 4.
        /// </summary>
        TermsPolicy = 200,
        PrivacyPolicy = 201,

    }
}

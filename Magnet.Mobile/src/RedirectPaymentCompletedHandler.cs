/*
 * Declares the callback signature reporting a redirect payment's outcome as a boolean success
 * flag.
 */
namespace Magnet.Mobile
{
    public delegate void RedirectPaymentCompletedHandler(object sender, bool isSuccess);

}

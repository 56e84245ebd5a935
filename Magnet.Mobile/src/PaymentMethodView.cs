/*
 * Declares the callback signature that receives a sender and the chosen payment method.
 */
using Magnet.Mobile.DTO;

namespace Magnet.Mobile
{
    public delegate void PaymentMethodSelectedHandler(object sender, PaymentMethodDTO paymentMethod);
}

/*
 * Carries an order with its payment method list and point settings, as plain settable properties
 * with no logic.
 */
using System.Collections.Generic;

namespace Magnet.Mobile.DTO
{
    public class PosOrderCheckoutDTO
    {
        public bool PointEnabled { get; set; }
        public decimal MinOrderPoint { get; set; }
        public decimal Points { get; set; }
        public OrderDTO Order { get; set; }
        public List<PaymentMethodDTO> PaymentMethods { get; set; }
    }
}

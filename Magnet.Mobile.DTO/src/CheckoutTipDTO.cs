namespace Magnet.Mobile.DTO
{
    /// <summary>
    /// The three tip percentages offered at checkout.
    /// </summary>
    public class CheckoutTipDTO
    {
        public bool IsEnabled { get; set; }
        public decimal Option1 { get; set; }
        public decimal Option2 { get; set; }
        public decimal Option3 { get; set; }
    }
}

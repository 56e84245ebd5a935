/*
 * A tax rate, whether the tax is included, and the tax amount.
 */
namespace Magnet.Mobile.DTO
{
    public class TaxDTO
    {
        public decimal Rate { get; set; }
        public bool IsIncluded { get; set; }
        public decimal Tax { get; set; }
    }
}

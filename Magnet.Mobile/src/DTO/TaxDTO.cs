/*
 * Tax on an order: the rate, whether the tax is already included, and the computed tax amount.
 */
namespace Magnet.Mobile.DTO
{
    public class TaxDTO
    {
        #region ctor

        public TaxDTO()
        {
            
        }

        #endregion

        #region Properties

        public decimal Rate { get; set; }
        public bool IsIncluded { get; set; }
        public decimal Tax { get; set; }

        #endregion
    }
}

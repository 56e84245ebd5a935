/*
 * A BaseResponse telling whether a delivery address is valid and whether the minimum amount is
 * met, and what that minimum is.
 */
namespace Magnet.Mobile.DTO
{
    public class ValidateDeliveryAddressResponse : BaseResponse
    {
        public bool IsValidAddress { get; set; }
        public bool IsValidMinAmount { get; set; }
        public decimal DeliveryMinAmount { get; set; }

        public ValidateDeliveryAddressResponse()
        {
        }

        public ValidateDeliveryAddressResponse(ushort errorCode, string message = null) : base(errorCode, message)
        {
        }
    }
}

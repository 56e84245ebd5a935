namespace Magnet.Mobile
{
    /// <summary>
    /// Outcome of a restaurant table request (CheckoutPage); SUCCESS is the default value.
    /// </summary>
    public enum ResponseCode
    {
        SUCCESS,
        INVALID_OPERATION,
        INVALID_QR_CODE,
        RESTAURANT_TABLE_IS_OCCUPIED
    }
}

/*
 * Callback signatures for picking a city or town, district or delivery option, and for reporting
 * whether a credit card step succeeded.
 */
using Magnet.Mobile.DTO;

namespace Magnet.Mobile
{
    public delegate void CityTownSelectedHandler(object sender, CityTownDTO cityTown);

    public delegate void DistrictSelectedHandler(object sender, DistrictDTO district);

    public delegate void CreditCardCompletedHandler(object sender, bool isSuccess);

    public delegate void DeliveryOptionSelectedHandler(object sender, DeliveryOptionDTO deliveryOption);
}

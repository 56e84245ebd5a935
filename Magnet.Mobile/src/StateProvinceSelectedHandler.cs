/*
 * Declares the callback signature that receives a sender and the chosen state or province.
 */
using Magnet.Mobile.DTO;

namespace Magnet.Mobile
{
    public delegate void StateProvinceSelectedHandler(object sender, StateProvinceDTO stateProvince);
}

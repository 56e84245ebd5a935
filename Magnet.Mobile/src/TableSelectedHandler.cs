/*
 * Declares the callback signature that receives a sender and the chosen restaurant table.
 */
using Magnet.Mobile.DTO;

namespace Magnet.Mobile
{
    public delegate void TableSelectedHandler(object sender, RestaurantTableDTO restaurantTable);
}

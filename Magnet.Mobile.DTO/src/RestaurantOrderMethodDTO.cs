/*
 * Lists the order methods, with their hours and status, for one restaurant ID.
 */
namespace Magnet.Mobile.DTO
{
    using System.Collections.Generic;

    public class RestaurantOrderMethodDTO
    {
        public int RestaurantID { get; set; }
        public List<OrderMethodDTO> OrderMethods { get; set; }
    }
}

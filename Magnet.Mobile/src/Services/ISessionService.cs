/*
 * Declares shared session state: an updating flag, the last company update time, company data, and
 * the last cart restaurant and order method.
 */
using Magnet.Mobile.DTO;
using System;

namespace Magnet.Mobile.Services
{
    public interface ISessionService
    {
        bool IsUpdating { get; set; }
        System.DateTime LastCompanyUpdate { get; set; }
        CompanyDTO Company { get; set; }
        CompanyPreviewDTO CompanyPreview { get; set; }
        RestaurantDTO LastCartRestaurant { get; set; }
        OrderMethod LastOrderMethod { get; set; }

        /// <summary>
        /// The kiosk IDs are nullable ints, so callers must handle a missing value.
        /// </summary>
        int? KioskCompanyID { get; set; }
        int? KioskRestaurantID { get; set; }
        RestaurantTableDTO KioskRestaurantTable { get; set; }
    }

}

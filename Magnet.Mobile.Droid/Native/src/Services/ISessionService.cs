/*
 * Contract for shared session state: company data, update status and time, and the last cart's
 * restaurant and order method.
 */
using System;

using Magnet.Mobile.DTO;

namespace Magnet.Mobile.Services
{
    public interface ISessionService
    {
        bool IsUpdating { get; set; }
        DateTime LastCompanyUpdate { get; set; }

        CompanyDTO Company { get; set; }
        RestaurantDTO LastCartRestaurant { get; set; }

        OrderMethod LastOrderMethod { get; set; }
    }
}

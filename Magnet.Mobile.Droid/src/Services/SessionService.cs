/*
 * Holds the session state the shared services read: the loaded company, its preview, the last cart
 * restaurant and order method, and kiosk settings. Company and the other session values live in
 * static fields, so every SessionService instance sees the same values. The kiosk values are
 * cached per instance and stored through IDataService, so they outlast a restart. Each kiosk
 * getter loads from storage on first use, and each setter writes storage and cache together.
 */
using System;
using Magnet.Mobile;
using Magnet.Mobile.DTO;

namespace Magnet.Mobile.Services
{
    public class SessionService : ISessionService
    {
        /// <summary>
        /// Static, so shared by every instance and kept for the life of the process.
        /// </summary>
        private static bool _isUpdating;
        private static DateTime _lastCompanyUpdate;
        private static CompanyDTO _company;
        private static CompanyPreviewDTO _companyPreview;
        private static RestaurantDTO _lastCartRestaurant;
        private static OrderMethod _lastOrderMethod;

        private static readonly string KIOSK_COMPANY_ID_KEY = "KioskCompanyID";
        private static readonly string KIOSK_RESTAURANT_ID_KEY = "KioskRestaurantID";
        private static readonly string KIOSK_RESTAURANT_TABLE_KEY = "KioskRestaurantTable";

        private IDataService _dataService;
        private IJsonHelper _jsonHelper;

        #region Kiosk Attributes

        /// <summary>
        /// Null means not loaded yet or not stored; while it is null, the getters check storage
        /// again.
        /// </summary>
        private int? _kioskCompanyID;
        private int? _kioskRestaurantID;
        private RestaurantTableDTO _kioskRestaurantTable;

        #endregion

        /// <summary>
        /// Leaves the data and JSON helpers unset, so the kiosk properties need the two-argument
        /// constructor.
        /// </summary>
        public SessionService()
        {

        }

        /// <summary>
        /// Constructor of SessionService
        /// </summary>
        public SessionService(IDataService dataService, IJsonHelper jsonHelper)
        {
            _dataService = dataService;
            _jsonHelper = jsonHelper;
        }

        #region Properties

        public bool IsUpdating
        {
            get { return _isUpdating; }
            set { _isUpdating = value; }
        }

        public DateTime LastCompanyUpdate
        {
            get { return _lastCompanyUpdate; }
            set { _lastCompanyUpdate = value; }
        }

        public CompanyDTO Company
        {
            get { return _company; }
            set
            {
                // Each assignment, null included, stamps LastCompanyUpdate with the local time.
                _lastCompanyUpdate = DateTime.Now;
                _company = value;
            }
        }

        public CompanyPreviewDTO CompanyPreview
        {
            get { return _companyPreview; }
            set { _companyPreview = value; }
        }

        public RestaurantDTO LastCartRestaurant
        {
            get
            {
                // With a single restaurant, that one is returned and the stored value is ignored;
                // Company must be set before reading, since its Restaurants list is checked first.
                if (Company.Restaurants.Count == 1)
                {
                    return Company.Restaurants[0];
                }
                else
                {
                    return _lastCartRestaurant;
                }
            }
            set { _lastCartRestaurant = value; }
        }

        public OrderMethod LastOrderMethod
        {
            get { return _lastOrderMethod; }
            set { _lastOrderMethod = value; }
        }

        public int? KioskCompanyID
        {
            get
            {
                if (_kioskCompanyID == null)
                {
                    var id = _dataService.GetString(KIOSK_COMPANY_ID_KEY);
                    if (!string.IsNullOrWhiteSpace(id))
                    {
                        // int.Parse throws if storage holds text that is not a number; a blank
                        // stored value leaves the result null.
                        _kioskCompanyID = int.Parse(id);
                    }
                }
                return _kioskCompanyID;
            }
            set
            {
                // Writes storage before the cache; setting null stores a blank string, which the
                // getter reads back as null.
                _dataService.PutString(KIOSK_COMPANY_ID_KEY, value.ToString());
                _kioskCompanyID = value;
            }
        }

        public int? KioskRestaurantID
        {
            get
            {
                if (_kioskRestaurantID == null)
                {
                    var id = _dataService.GetString(KIOSK_RESTAURANT_ID_KEY);
                    if (!string.IsNullOrWhiteSpace(id))
                    {
                        _kioskRestaurantID = int.Parse(id);
                    }
                }
                return _kioskRestaurantID;
            }
            set
            {
                _dataService.PutString(KIOSK_RESTAURANT_ID_KEY, value.ToString());
                _kioskRestaurantID = value;
            }
        }

        public RestaurantTableDTO KioskRestaurantTable
        {
            get
            {
                if (_kioskRestaurantTable != null)
                {
                    return _kioskRestaurantTable;
                }
                else
                {
                    var dataString = _dataService.GetString(KIOSK_RESTAURANT_TABLE_KEY);
                    if (dataString != null)
                    {
                        _kioskRestaurantTable = _jsonHelper.DeserializeObject<RestaurantTableDTO>(dataString);
                    }
                    return _kioskRestaurantTable;
                }
            }
            set
            {
                // The table is stored as JSON; null removes the key from storage.
                _dataService.PutString(KIOSK_RESTAURANT_TABLE_KEY, value != null ? _jsonHelper.SerializeObject(value) : null);
                _kioskRestaurantTable = value;
            }
        }

        #endregion
    }
}

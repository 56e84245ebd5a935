/*
 * Keeps the session, device and cart tokens and the user profile. Each value is persisted through
 * IDataService under a fixed key and cached in a field. Each getter reads storage only while its
 * cached field is null, so a value that was never stored is looked up again on every read. Each
 * setter writes to storage first and then updates the cache, which keeps the two in step.
 */
using Magnet.Mobile.DTO;

namespace Magnet.Mobile.Services
{
    public class UserService : IUserService
    {
        #region Properties

        private IDataService _dataService;
        /// <summary>
        /// These keys name the stored entries, so changing one makes values saved under the old key
        /// unreachable.
        /// </summary>
        private static readonly string SESSION_TOKEN_KEY = "SessionToken";
        private static readonly string DEVICE_TOKEN_KEY = "DeviceToken";
        private static readonly string CART_TOKEN_KEY = "CartToken";
        private static readonly string PROFILE_TOKEN_KEY = "ProfileToken";

        private IJsonHelper _jsonHelper;

        private string _sessionToken;
        private string _deviceToken;
        private string _cartToken;
        /// <summary>
        /// Assigning this field directly updates only the cache and not the stored profile.
        /// </summary>
        public ProfileDTO _profile;

        public string SessionToken
        {
            get
            {
                if (_sessionToken == null)
                {
                    _sessionToken = _dataService.GetString(SESSION_TOKEN_KEY);
                }
                return _sessionToken;
            }
            set
            {
                _dataService.PutString(SESSION_TOKEN_KEY, value);
                _sessionToken = value;
            }
        }

        public string DeviceToken
        {
            get
            {
                if (_deviceToken == null)
                {
                    _deviceToken = _dataService.GetString(DEVICE_TOKEN_KEY);
                }
                return _deviceToken;
            }
            set
            {
                _dataService.PutString(DEVICE_TOKEN_KEY, value);
                _deviceToken = value;
            }
        }

        public string CartToken
        {
            get
            {
                if (_cartToken == null)
                {
                    _cartToken = _dataService.GetString(CART_TOKEN_KEY);
                }
                return _cartToken;
            }
            set
            {
                _dataService.PutString(CART_TOKEN_KEY, value);
                _cartToken = value;
            }
        }


        public ProfileDTO Profile
        {
            get
            {
                if (_profile == null)
                {
                    var serialized = _dataService.GetString(PROFILE_TOKEN_KEY);
                    // A missing or empty stored string leaves _profile null, so Profile returns
                    // null instead of trying to deserialize it.
                    if(!string.IsNullOrEmpty(serialized))
                    {
                        _profile = _jsonHelper.DeserializeObject<ProfileDTO>(serialized);                    
                    }
                }
                return _profile;
            }
            set
            {
                // The profile is stored as JSON text. Setting null stores null, and after that the
                // getter returns null.
                _dataService.PutString(PROFILE_TOKEN_KEY, value != null ? _jsonHelper.SerializeObject(value) : null);
                _profile = value;
            }
        }

        #endregion


        #region Constructor

        public UserService(IDataService dataService, IJsonHelper jsonHelper)
        {
            _dataService = dataService;
            _jsonHelper = jsonHelper;
        }
        #endregion

    }
}

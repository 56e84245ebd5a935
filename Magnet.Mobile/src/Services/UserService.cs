/*
 * Keeps the session, device, cart and language strings and the user profile in memory, backed by
 * an IDataService key-value store. Each getter reads from the store only while its cached field is
 * null. Each setter writes to the store before updating the field. The profile is kept in the
 * store as JSON, converted through IJsonHelper.
 */
using System.Text;
using Magnet.Mobile.DTO;

namespace Magnet.Mobile.Services
{
    public class UserService : IUserService
    {
        private static readonly string SESSION_TOKEN_KEY = "SessionToken";
        private static readonly string DEVICE_TOKEN_KEY = "DeviceToken";
        private static readonly string CART_TOKEN_KEY = "CartToken";
        private static readonly string PROFILE_TOKEN_KEY = "ProfileToken";
        private static readonly string LANGUAGE_CODE_KEY = "LanguageCodeKey";

        private IDataService _dataService;
        private IJsonHelper _jsonHelper;

        private string _sessionToken;
        private string _deviceToken;
        private string _cartToken;
        private string _languageCode;

        /// <summary>
        /// Being public, this cache can be replaced directly without writing to the store, so the
        /// store may then hold a different profile.
        /// </summary>
        public ProfileDTO _profile;

        /// <summary>
        /// Leaves both collaborators unset, while every property getter and setter calls
        /// _dataService.
        /// </summary>
        public UserService()
        {

        }

        public UserService(IDataService dataService, IJsonHelper jsonHelper)
        {
            _dataService = dataService;
            _jsonHelper = jsonHelper;
        }

        public string SessionToken
        {
            get
            {
                // Only null counts as not loaded. If the store returns null, it is asked again on
                // every read. An empty string is cached and returned without another read.
                if (_sessionToken == null)
                {
                    _sessionToken = _dataService.GetString(SESSION_TOKEN_KEY);
                }

                return _sessionToken;
            }
            set
            {
                // The store is written first, so if PutString throws, the cached field keeps its
                // previous value.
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

        public string LanguageCode
        {
            get
            {
                if (_languageCode == null)
                {
                    _languageCode = _dataService.GetString(LANGUAGE_CODE_KEY);
                }
                return _languageCode;
            }
            set
            {
                _dataService.PutString(LANGUAGE_CODE_KEY, value);
                _languageCode = value;
            }
        }

        public ProfileDTO Profile
        {
            get
            {
                if (_profile == null)
                {
                    var data = _dataService.GetString(PROFILE_TOKEN_KEY);
                    // Missing or empty data leaves _profile null, so a later read queries the
                    // store again.
                    if (!string.IsNullOrEmpty(data))
                    {
                        _profile = _jsonHelper.DeserializeObject<ProfileDTO>(data);
                    }
                }

                return _profile;
            }
            set
            {
                // A null profile is stored as null instead of being passed to SerializeObject.
                _dataService.PutString(PROFILE_TOKEN_KEY, value != null ? _jsonHelper.SerializeObject(value) : null);
                _profile = value;
            }
        }
    }
}

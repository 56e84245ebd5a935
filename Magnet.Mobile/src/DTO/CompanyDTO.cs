/*
 * Models the company reply. CompanyResponse carries a CompanyDTO with its country, key/value
 * configurations and restaurant branches, an UpdateDTO describing an available app update, and a
 * profile. Company is created lazily, so reading it never yields null, while Update and Profile
 * are plain properties and can be null.
 */
using System.Collections.Generic;

namespace Magnet.Mobile.DTO
{
    public class UpdateDTO
    {
        #region ctor

        public UpdateDTO()
        {
            
        }

        #endregion

        #region Properties

        public bool IsAvailable { get; set; }
        public bool IsRequired { get; set; }
        public string Url { get; set; }

        #endregion
    }

    public class CompanyConfigurationDTO
    {
        #region ctor

        public CompanyConfigurationDTO()
        {
            
        }

        #endregion

        #region Properties

        /// <summary>
        /// Key is an int code, the same base type as the MobileConfiguration enum, so values such
        /// as 3000 fit it. Value keeps the setting as text.
        /// </summary>
        public int Key { get; set; }
        public string Value { get; set; }

        #endregion
    }

    public class CompanyDTO
    {
        #region ctor

        public CompanyDTO()
        {
            
        }

        #endregion

        #region Properties

        public int ID { get; set; }
        public string Name { get; set; }
        public CountryDTO Country { get; set; }
        /// <summary>
        /// Neither list is initialized, so both can be null when the payload omits them.
        /// </summary>
        public List<CompanyConfigurationDTO> Configurations { get; set; }
        public List<RestaurantDTO> Restaurants { get; set; }

        #endregion
    }

    public class CompanyResponse : BaseResponse
    {
        #region Members

        private CompanyDTO _company;
        #endregion

        #region ctor

        public CompanyResponse()
        {
            
        }

        public CompanyResponse(ushort errorCode, string message = null)
            : base(errorCode, message)
        {
        }

        #endregion

        #region Properties

        public CompanyDTO Company
        {
            get
            {
                // Creates an empty CompanyDTO on first read, so chained reads such as Company.Name
                // do not throw. They return null or zero instead.
                if (_company == null)
                {
                    _company = new CompanyDTO();
                }
                return _company;
            }
            set { _company = value; }
        }

        public UpdateDTO Update { get; set; }
        public ProfileDTO Profile { get; set; }

        #endregion
    }
}

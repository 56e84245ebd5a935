/*
 * Supplies company settings from two sources: a bundled Company.xml asset, read through the asset
 * helper, and key/value configurations on the session's company. Each public property works its
 * value out on first access and caches it in a nullable backing field, so later session changes
 * are not seen. CompanyID is the exception: it checks the session's preview company on every call
 * before using its cache. The XML text is read only once, but each Read method parses it again
 * into a new XmlDocument. The display flags are true only when the stored value is exactly "True".
 */
using Magnet.Mobile.DTO;
using System;
using System.Xml;

namespace Magnet.Mobile.Services
{
    /// <summary>
    /// Represents an object responsible for providing mobile company configurations.
    /// </summary>
    public class CompanyService
    {
        #region Private Properties

        /// <summary>
        /// Gets the asset helper.
        /// </summary>
        private IAssetHelper _assetHelper;

        /// <summary>
        /// Gets the session service.
        /// </summary>
        private ISessionService _sessionService;

        /// <summary>
        /// Raw Company.xml text, null until ConfigXml is first read.
        /// </summary>
        private string _configXml;

        /// <summary>
        /// Backing caches for the public properties; no value (or null for the language code) means
        /// not yet read.
        /// </summary>
        private int? _companyID;
        private string _languageCode;
        private bool? _isPreview;
        private bool? _isKiosk;
        private bool? _showCategoryImage;
        private bool? _showProductListImage;
        private bool? _showProductListDescription;
        private bool? _showProductsAsGrid;
        private bool? _selectTableManually;

        #endregion Private Properties

        #region Properties

        private string ConfigXml
        {
            get
            {
                // The asset is read at most once while the result is non-null; every Read method
                // after that reuses this string.
                if (_configXml == null)
                {
                    _configXml = _assetHelper.ReadStringFile("Company.xml");
                }

                return _configXml;
            }
        }

        #endregion Properties

        #region Constants

        public static string MESSAGE_COMPANY_LANGUAGE_CHANGED = "COMPANY_LANGUAGE_CHANGED";

        public static string MESSAGE_REGISTER_PUSH_NOTIFICATION = "REGISTER_PUSH_NOTIFICATION";

        #endregion Constants

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the CompanyService class.
        /// </summary>
        public CompanyService(IAssetHelper assetHelper, ISessionService sessionService)
        {
            _assetHelper = assetHelper;
            _sessionService = sessionService;
        }

        #endregion Constructor

        #region Private Methods

        /// <summary>
        /// Reads the company ID from config.
        /// </summary>
        private int ReadCompanyID()
        {
            // Read the company data from local file. 
            XmlDocument companyXmlDocument = new XmlDocument();
            // With no resolver, the parser does not fetch external entities or DTDs that the
            // document refers to.
            companyXmlDocument.XmlResolver = null;
            // A malformed asset throws XmlException here. A missing CompanyID element then throws
            // NullReferenceException, and non-numeric text throws FormatException.
            companyXmlDocument.LoadXml(ConfigXml);

            // Read the company ID.
            return Convert.ToInt32(companyXmlDocument.SelectSingleNode("/Configuration/CompanyID").InnerText);
        }

        /// <summary>
        /// Reads the company targeted language code from config.
        /// </summary>
        private string ReadLanguageCode()
        {
            // Read the company data from local file. 
            XmlDocument companyXmlDocument = new XmlDocument();
            companyXmlDocument.XmlResolver = null;
            companyXmlDocument.LoadXml(ConfigXml);

            // Read the language code.
            return companyXmlDocument.SelectSingleNode("/Configuration/LanguageCode").InnerText;
        }

        /// <summary>
        /// Reads whether the preview mode is set in config.
        /// </summary>
        private bool ReadIsPreview()
        {
            // Read the company data from local file. 
            XmlDocument companyXmlDocument = new XmlDocument();
            companyXmlDocument.XmlResolver = null;
            companyXmlDocument.LoadXml(ConfigXml);

            // Only the element's presence counts and its content is ignored, so even
            // <IsPreview>false</IsPreview> gives true.
            return companyXmlDocument.SelectSingleNode("/Configuration/IsPreview") != null;
        }

        /// <summary>
        /// Reads whether the kiosk mode is set in config.
        /// </summary>
        private bool ReadIsKiosk()
        {
            // Read the company data from local file. 
            XmlDocument companyXmlDocument = new XmlDocument();
            companyXmlDocument.XmlResolver = null;
            companyXmlDocument.LoadXml(ConfigXml);

            // As with preview, the element's presence alone turns kiosk mode on.
            return companyXmlDocument.SelectSingleNode("/Configuration/IsKiosk") != null;
        }

        /// <summary>
        /// Scans the session company's configurations in a linear search, matching Key against the
        /// enum's integer value. The first match wins when keys repeat. Null means no entry, which
        /// the flag properties turn into false. Session Company must be set before this is called.
        /// </summary>
        private string ReadConfiguration(MobileConfiguration mobileConfiguration)
        {
            foreach (CompanyConfigurationDTO item in _sessionService.Company.Configurations)
            {
                if (item.Key == (int)mobileConfiguration)
                {
                    return item.Value;
                }
            }

            return null;
        }
        #endregion Private Methods

        #region Public Properties

        /// <summary>
        /// Gets the company ID.
        /// </summary>
        public int CompanyID
        {
            get
            {
                // The preview ID is never cached, so it overrides the configured ID only while a
                // preview is set. Once the preview is cleared, the getter falls back to the
                // configured ID.
                if (_sessionService.CompanyPreview != null)
                {
                    return _sessionService.CompanyPreview.ID;
                }
                else if (!_companyID.HasValue)
                {
                    // Parsed once; later calls return the cached value.
                    _companyID = ReadCompanyID();
                }

                return _companyID.Value;
            }
        }

        public string LanguageCode
        {
            get
            {
                if (_languageCode == null)
                {
                    _languageCode = ReadLanguageCode();
                }

                return _languageCode;
            }
        }

        public bool IsPreview
        {
            get
            {
                if (!_isPreview.HasValue)
                {
                    _isPreview = ReadIsPreview();
                }

                return _isPreview.Value;
            }
        }

        public bool IsKiosk
        {
            get
            {
                if (!_isKiosk.HasValue)
                {
                    _isKiosk = ReadIsKiosk();
                }

                return _isKiosk.Value;
            }
        }

        public bool ShowCategoryImage
        {
            get
            {
                if (!_showCategoryImage.HasValue)
                {
                    // The comparison is ordinal and case-sensitive, so "true", "1" or a missing
                    // key all give false. The result stays cached even if the session company
                    // changes later.
                    _showCategoryImage = ReadConfiguration(MobileConfiguration.ShowCategoryImage) == "True";
                }

                return _showCategoryImage.Value;
            }
        }

        public bool ShowProductListImage
        {
            get
            {
                if (!_showProductListImage.HasValue)
                {
                    _showProductListImage = ReadConfiguration(MobileConfiguration.ShowProductListImage) == "True";
                }

                return _showProductListImage.Value;
            }
        }

        public bool ShowProductListDescription
        {
            get
            {
                if (!_showProductListDescription.HasValue)
                {
                    // Same exact "True" rule; the value is fixed after the first read.
                    _showProductListDescription = ReadConfiguration(MobileConfiguration.ShowProductListDescription) == "True";
                }

                return _showProductListDescription.Value;
            }
        }

        public bool ShowProductsAsGrid
        {
            get
            {
                if (!_showProductsAsGrid.HasValue)
                {
                    _showProductsAsGrid = ReadConfiguration(MobileConfiguration.ShowProductsAsGrid) == "True";
                }

                return _showProductsAsGrid.Value;
            }
        }

        public bool SelectTableManually
        {
            get
            {
                if (!_selectTableManually.HasValue)
                {
                    // A missing configuration entry gives false here as well.
                    _selectTableManually = ReadConfiguration(MobileConfiguration.SelectTableManually) == "True";
                }

                return _selectTableManually.Value;
            }
        }

        #endregion Public Properties
    }
}

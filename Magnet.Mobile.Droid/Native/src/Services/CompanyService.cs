/*
 * Exposes company settings from two sources: CompanyID and LanguageCode come from the bundled
 * Company.xml asset, and the display flags come from the key/value configurations of the company
 * held by the session service. Each value is read on first access and cached in a nullable field,
 * where null means not loaded yet. After that, the instance does not see later changes to the
 * asset or to the session company. The asset text is also read only once and is shared by both XML
 * readers.
 */
using System;
using Magnet.Mobile.DTO;
using System.Xml;

namespace Magnet.Mobile.Services
{
	public class CompanyService
	{
		private IAssetHelper _assetHelper;
		private ISessionService _sessionService;

		private string _configXml;
		private int? _companyID = null;
		private string _languageCode = null;

		private bool? _showCategoryImage = null;
		private bool? _showProductListImage = null;
		private bool? _showProductListDescription = null;
		private bool? _showProductsAsGrid = null;

		public CompanyService(IAssetHelper assetHelper, ISessionService sessionService)
		{
			this._assetHelper = assetHelper;
			_sessionService = sessionService;
		}

		private string ConfigXml {
			get {
				if (_configXml == null) {
					_configXml = this._assetHelper.ReadStringFile("Company.xml");
				}

				return _configXml;
			}
		}

		private int ReadCompanyID() {
			XmlDocument doc = new XmlDocument ();
			// Clearing the resolver keeps the parser from fetching external DTDs or entities while
			// loading the configuration.
			doc.XmlResolver = null;
			doc.LoadXml (ConfigXml);
			XmlNode node = doc.SelectSingleNode ("/Configuration/CompanyID");

			return Convert.ToInt32(node.InnerText);
		}

		private string ReadLanguageCode() {
			XmlDocument doc = new XmlDocument ();
			doc.XmlResolver = null;
			doc.LoadXml (ConfigXml);
			XmlNode node = doc.SelectSingleNode ("/Configuration/LanguageCode");

			return node.InnerText;
		}

		/// <summary>
		/// Matches the enum's integer value against each configuration Key and returns the first
		/// matching Value, or null when none matches. The session must already hold a company.
		/// </summary>
		private string ReadConfiguration(MobileConfiguration mobileConfiguration) {
			foreach (var c in _sessionService.Company.Configurations) {
				if (c.Key == (int)mobileConfiguration) {
					return c.Value;
				}
			}

			return null;
		}

		public int CompanyID {
			get {
				// Parsed only on the first call, and the result is kept for the life of this
				// instance.
				if (_companyID == null) {
					_companyID = ReadCompanyID ();
				}

				return _companyID.Value;
			}
		}

		public string LanguageCode {
			get {
				// A null field triggers a read, so an empty text from the XML is cached like any
				// other value.
				if (_languageCode == null) {
					_languageCode = ReadLanguageCode ();
				}

				return _languageCode;
			}
		}

		public bool ShowCategoryImage {
			get {
				if (_showCategoryImage == null) {
					// Only the exact string "True" gives true. "true", "1", or a missing key
					// (null) all give false.
					_showCategoryImage = (ReadConfiguration(MobileConfiguration.ShowCategoryImage) == "True" ? true 
						: false);
				}

				return _showCategoryImage.Value;
			}
		}

		public bool ShowProductListImage {
			get {
				if (_showProductListImage == null) {
					_showProductListImage = (ReadConfiguration(MobileConfiguration.ShowProductListImage)
						== "True" ? true : false);
				}

				return _showProductListImage.Value;
			}
		}

		public bool ShowProductListDescription {
			get {
				if (_showProductListDescription == null) {
					_showProductListDescription = (ReadConfiguration(MobileConfiguration.ShowProductListDescription) 
						== "True" ? true : false);
				}

				return _showProductListDescription.Value;
			}
		}

		public bool ShowProductsAsGrid {
			get {
				if (_showProductsAsGrid == null) {
					_showProductsAsGrid = (ReadConfiguration(MobileConfiguration.ShowProductsAsGrid) 
						== "True" ? true : false);
				}

				return _showProductsAsGrid.Value;
			}
		}
	}
}

/*
 * Stores session state as strings through IDataService under fixed keys and converts values on
 * every access: booleans through ToString/Parse, the date in a fixed invariant format, DTOs as
 * JSON, and the order method as its integer value. Nothing is cached, so each getter reads and
 * parses storage again, and each Company read yields a newly deserialized object. Assigning
 * Company also stamps LastCompanyUpdate.
 */
using System;
using Magnet.Mobile.DTO;

namespace Magnet.Mobile.Services
{
	public class SessionService : ISessionService
	{
		private IDataService _dataService;
		private IJsonHelper _jsonHelper;

		public SessionService (IDataService dataService, IJsonHelper jsonHelper)
		{
			_dataService = dataService;
			_jsonHelper = jsonHelper;
		}

		static readonly string IS_UPDATING_KEY = "IS_UPDATING";
		public bool IsUpdating {
			get {
				var isUpdating = _dataService.GetString (IS_UPDATING_KEY);
				// A missing or empty entry reads as false. A present entry is parsed as a boolean,
				// matching the "True"/"False" text the setter writes.
				return !String.IsNullOrEmpty (isUpdating) && Boolean.Parse (isUpdating);
			}
			set {
				_dataService.PutString (IS_UPDATING_KEY, value.ToString ());
			}
		}

		static readonly string LAST_COMPANY_UPDATE_KEY = "LAST_COMPANY_UPDATE_KEY";
		public DateTime LastCompanyUpdate {
			get {
				var lastCompanyUpdate = _dataService.GetString (LAST_COMPANY_UPDATE_KEY);
				if (!String.IsNullOrEmpty (lastCompanyUpdate)) {
					// The format and invariant culture must match the setter exactly, so the round
					// trip does not depend on the device locale.
					return DateTime.ParseExact (lastCompanyUpdate, "dd/MM/yyyy HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
				}

				// DateTime.MinValue means the company was never stored.
				return DateTime.MinValue;
			}
			set {
				_dataService.PutString (LAST_COMPANY_UPDATE_KEY, value.ToString ("dd/MM/yyyy HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture));
			}
		}

		static readonly string COMPANY_KEY = "COMPANY_KEY";
		public CompanyDTO Company {
			get {
				string company = _dataService.GetString (COMPANY_KEY);
				if (!String.IsNullOrEmpty (company)) {
					var companyDTO = _jsonHelper.DeserializeObject<CompanyDTO> (company);

					return companyDTO;
				}

				return null;
			}
			set {
				// The stamp is written before the company itself and uses local time.
				LastCompanyUpdate = DateTime.Now;
				_dataService.PutString (COMPANY_KEY, _jsonHelper.SerializeObject (value));
			}
		}

		static readonly string LAST_CART_RESTAURANT_KEY = "LAST_CART_RESTAURANT_KEY";
		public RestaurantDTO LastCartRestaurant {
			get {
				// With exactly one restaurant, that restaurant is returned and the stored value is
				// ignored. This needs a stored company, and each Company access here deserializes
				// it again.
				if (Company.Restaurants.Count == 1) {
					return Company.Restaurants[0];
				}

				string company = _dataService.GetString (LAST_CART_RESTAURANT_KEY);
				if (!String.IsNullOrEmpty (company)) {
					return _jsonHelper.DeserializeObject<RestaurantDTO> (company);
				}

				return null;
			}
			set {
				_dataService.PutString (LAST_CART_RESTAURANT_KEY, _jsonHelper.SerializeObject (value));
			}
		}

		static readonly string LAST_ORDER_METHOD = "LAST_ORDER_METHOD_KEY";
		public OrderMethod LastOrderMethod {
			get {
				string orderMethod = _dataService.GetString (LAST_ORDER_METHOD);
				if (!String.IsNullOrEmpty (orderMethod)) {
					// Stored as the enum's integer value, and Delivery is the default when nothing
					// is stored.
					return (OrderMethod)Int32.Parse (orderMethod);
				}

				return OrderMethod.Delivery;
			}
			set {
				_dataService.PutString (LAST_ORDER_METHOD, Convert.ToString ((int)value));
			}
		}
	}
}

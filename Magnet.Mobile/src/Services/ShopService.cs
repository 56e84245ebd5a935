/*
 * Wraps the calls of an ordering backend (company, menu, cart, checkout, orders, account, payment
 * and survey) as methods. Each builds a RestRequest for one endpoint path, adds its arguments as
 * named parameters and hands it to the injected IRestClient with the caller's callback. Every
 * builder calls AddSessionParameters last, so the session and cart tokens held by IUserService
 * travel with each request whenever they are non-empty. Callers pass a failed outcome back into
 * ShowErrorMessage, which resets a rejected session or cart token and shows the matching localized
 * text through IMessageDialog, so later requests go out without that token. The request methods
 * return at once, and results reach the caller only through the callback given to the rest client.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.ComponentModel;
using Magnet.Mobile.DTO;
using System.Globalization;

namespace Magnet.Mobile.Services
{
    /// <summary>
    /// The shared state is the token pair on IUserService, which every request builder reads and
    /// the two error display methods reset, plus the current company that GetCheckout reads from
    /// ISessionService.
    /// </summary>
    public class ShopService
    {
        #region members
        /// <summary>
        /// Every request goes through this client; the constructor overwrites both of its base
        /// addresses.
        /// </summary>
        private IRestClient _restClient;
        /// <summary>
        /// Supplies sessionToken and cartToken to each request, and is the object whose tokens
        /// ShowErrorMessage resets after session or cart errors.
        /// </summary>
        private IUserService _userService;
        /// <summary>
        /// Turns list arguments (cart items in AddToCart, survey answers in CompleteSurvey) into a
        /// JSON string sent as a single parameter.
        /// </summary>
        private IJsonHelper _jsonHelper;
        /// <summary>
        /// Used only by the two ShowErrorMessage overloads to display warnings.
        /// </summary>
        private IMessageDialog _messageDialog;
        /// <summary>
        /// Read only by GetCheckout, to take the current company's ID.
        /// </summary>
        private ISessionService _sessionService;

        /// <summary>
        /// Public and writable, but read only in the constructor. Assigning a new value afterwards
        /// affects instances built later, not the client of an existing instance.
        /// </summary>
        public static string REST_API_BASE_URL = "https://api.ordering-service.example/v1/";

        #endregion

        /// <summary>
        /// Besides storing the dependencies, it points both the plain and the secure base URL of
        /// the client at the same root, so every relative path below, such as "Cart/Add", resolves
        /// under that one address.
        /// </summary>
        public ShopService(IRestClient restClient, IUserService userService, IJsonHelper jsonHelper, IMessageDialog messageDialog, ISessionService sessionService)
        {
            _userService = userService;
            _jsonHelper = jsonHelper;
            _messageDialog = messageDialog;
            _sessionService = sessionService;
            _restClient = restClient;
            _restClient.BaseUrl = REST_API_BASE_URL;
            _restClient.BaseSecureUrl = REST_API_BASE_URL;
        }

        /// <summary>
        /// Appends the two tokens as ordinary parameters to the request. A token that is null or
        /// empty is left out entirely, so the error methods clear a token just by setting it to
        /// empty or null. For example, after an InvalidCart error CartToken is null, and the next
        /// Cart/List request carries only sessionToken (if one is stored).
        /// </summary>
        private void AddSessionParameters(RestRequest request)
        {
            if (!string.IsNullOrEmpty(_userService.SessionToken))
                request.AddParameter("sessionToken", _userService.SessionToken);

            if (!string.IsNullOrEmpty(_userService.CartToken))
                request.AddParameter("cartToken", _userService.CartToken);
        }

        #region Company

        /// <summary>
        /// Sends the numeric code and any stored tokens; the preview payload comes back wrapped in
        /// BaseResponse, like most responses here.
        /// </summary>
        public void GetCompanyPreview(int code, Action<RestResponse<BaseResponse<CompanyPreviewDTO>>> callback)
        {
            RestRequest request = new RestRequest("Company/Preview", HttpMethod.GET);
            request.AddParameter("code", code);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse<CompanyPreviewDTO>>(request, callback);
        }

        /// <summary>
        /// Enum arguments are cast to byte throughout this class, so the member's numeric value
        /// goes out, not its name. The version string is passed through as given.
        /// </summary>
        public void GetCompany(int companyID, DeviceType deviceType, string version, Action<RestResponse<CompanyResponse>> callback)
        {
            RestRequest request = new RestRequest("Company/DetailV2", HttpMethod.GET);
            request.AddParameter("companyID", companyID);
            request.AddParameter("deviceType", (byte)deviceType);
            request.AddParameter("version", version);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<CompanyResponse>(request, callback);
        }

        /// <summary>
        /// policyType is likewise sent as its byte value, next to the company ID.
        /// </summary>
        public void GetPolicy(int companyID, PolicyType policyType, Action<RestResponse<BaseResponse<PolicyDTO>>> callback)
        {
            RestRequest request = new RestRequest("Company/Policy", HttpMethod.GET);
            request.AddParameter("companyID", companyID);
            request.AddParameter("policyType", (byte)policyType);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse<PolicyDTO>>(request, callback);
        }

        #endregion

        #region Notification
        /// <summary>
        /// Posts deviceToken with the company and the byte value of deviceType. The callback gets a
        /// bare BaseResponse with no payload type.
        /// </summary>
        public void SubscribePushNotification(int companyID, DeviceType deviceType, string deviceToken, Action<RestResponse<BaseResponse>> callback)
        {
            RestRequest request = new RestRequest("Notification/SubscribePush", HttpMethod.POST);
            request.AddParameter("companyID", companyID);
            request.AddParameter("deviceType", (byte)deviceType);
            request.AddParameter("deviceToken", deviceToken);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse>(request, callback);
        }
        #endregion

        #region ClientApp

        /// <summary>
        /// Posts only companyID and mobile; VerifyMobileCheck and VerifyMobileRegister send the
        /// same pair plus a code parameter.
        /// </summary>
        public void VerifyMobileStart(int companyID, string mobile, Action<RestResponse<BaseResponse>> callback)
        {

            RestRequest request = new RestRequest("Account/VerifyMobileStart", HttpMethod.POST);
            request.AddParameter("companyID", companyID);
            request.AddParameter("mobile", mobile);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse>(request, callback);
        }

        /// <summary>
        /// Same fields as VerifyMobileStart plus code. Unlike the start step, the response carries
        /// a VerifyMobileDTO payload.
        /// </summary>
        public void VerifyMobileCheck(int companyID, string mobile, string code, Action<RestResponse<BaseResponse<VerifyMobileDTO>>> callback)
        {

            RestRequest request = new RestRequest("Account/VerifyMobileCheck", HttpMethod.POST);
            request.AddParameter("companyID", companyID);
            request.AddParameter("mobile", mobile);
            request.AddParameter("code", code);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse<VerifyMobileDTO>>(request, callback);
        }

        /// <summary>
        /// Sends the registration fields together with the code. birthDate is added only when
        /// present, while both marketing flags and the device fields are always sent.
        /// </summary>
        public void VerifyMobileRegister(int companyID, string mobile, string code, DeviceType deviceType, string deviceToken, string fullName, string email, DateTime? birthDate, 
            bool isEmailMarketingAllowed, bool isSmsMarketingAllowed, Action<RestResponse<RegisterResponse>> callback)
        {

            RestRequest request = new RestRequest("Account/VerifyMobileRegister", HttpMethod.POST);
            request.AddParameter("companyID", companyID);
            request.AddParameter("mobile", mobile);
            request.AddParameter("code", code);
            request.AddParameter("deviceType", (byte)deviceType);
            request.AddParameter("deviceToken", deviceToken);
            request.AddParameter("fullName", fullName);
            request.AddParameter("email", email);

            // When null, no birthDate key is sent at all. When present it is formatted with a
            // fixed pattern under invariant culture: four-digit year, month and day, then 24-hour
            // time, so half past two in the afternoon ends in "14:30:00" whatever the device's
            // culture or calendar.
            if(birthDate.HasValue)
                request.AddParameter("birthDate", birthDate.Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));

            request.AddParameter("isEmailMarketingAllowed", isEmailMarketingAllowed);
            request.AddParameter("isSmsMarketingAllowed", isSmsMarketingAllowed);
           
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<RegisterResponse>(request, callback);
        }

        #endregion

        #region Restaurant
        /// <summary>
        /// Both filters are optional. A null or empty searchText and a null districtID are left
        /// off, so a call with neither sends only companyID plus tokens. Whitespace-only text such
        /// as "  " still passes IsNullOrEmpty and is sent, unlike in GetProductList.
        /// </summary>
        public void RestaurantSearch(int companyID, string searchText, int? districtID, Action<RestResponse<BaseResponse<List<RestaurantDTO>>>> callback)
        {
            RestRequest request = new RestRequest("Restaurant/Search", HttpMethod.POST);
            request.AddParameter("companyID", companyID);

            if (!string.IsNullOrEmpty(searchText))
                request.AddParameter("searchText", searchText);

            if (districtID.HasValue)
                request.AddParameter("districtID", districtID.Value);

            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse<List<RestaurantDTO>>>(request, callback);
        }

        /// <summary>
        /// Takes only the company ID; the callback receives the list of order methods as returned.
        /// </summary>
        public void GetRestaurantOrderMethods(int companyID, Action<RestResponse<BaseResponse<List<RestaurantOrderMethodDTO>>>> callback)
        {
            RestRequest request = new RestRequest("Restaurant/OrderMethods", HttpMethod.GET);
            request.AddParameter("companyID", companyID);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse<List<RestaurantOrderMethodDTO>>>(request, callback);
        }

        /// <summary>
        /// Lists every table of one restaurant, while GetRestaurantTable below looks one up by its
        /// code.
        /// </summary>
        public void GetRestaurantTables(int restaurantID, Action<RestResponse<BaseResponse<List<RestaurantTableDTO>>>> callback)
        {
            RestRequest request = new RestRequest("Restaurant/Tables", HttpMethod.GET);
            request.AddParameter("restaurantID", restaurantID);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse<List<RestaurantTableDTO>>>(request, callback);
        }

        /// <summary>
        /// Sends the table code as given, with no empty check, alongside the restaurant ID.
        /// </summary>
        public void GetRestaurantTable(int restaurantID, string code, Action<RestResponse<BaseResponse<RestaurantTableDTO>>> callback)
        {
            RestRequest request = new RestRequest("Restaurant/Table", HttpMethod.GET);
            request.AddParameter("restaurantID", restaurantID);
            request.AddParameter("code", code);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse<RestaurantTableDTO>>(request, callback);
        }

        #endregion

        #region Menu

        /// <summary>
        /// Fetches the whole menu as category and product groups in one call. GetCategoryList and
        /// GetProductList instead query one category level or one category at a time.
        /// </summary>
        public void GetRestaurantMenu(int companyID, int restaurantID, Action<RestResponse<BaseResponse<List<CategoryProductListDTO>>>> callback)
        {
            RestRequest request = new RestRequest("Menu", HttpMethod.GET);
            request.AddParameter("companyID", companyID);
            request.AddParameter("restaurantID", restaurantID);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse<List<CategoryProductListDTO>>>(request, callback);
        }

        /// <summary>
        /// Without a parentID the request carries only restaurantID and tokens.
        /// </summary>
        public void GetCategoryList(int restaurantID, int? parentID, Action<RestResponse<CategoryListResponse>> callback)
        {
            RestRequest request = new RestRequest("Category/List", HttpMethod.GET);
            request.AddParameter("restaurantID", restaurantID);

            if (parentID.HasValue)
                request.AddParameter("parentID", parentID);

            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<CategoryListResponse>(request, callback);
        }

        /// <summary>
        /// Uses IsNullOrWhiteSpace, so a blank or whitespace-only search such as "  " is dropped
        /// and the request lists the category unfiltered.
        /// </summary>
        public void GetProductList(int restaurantID, int categoryID, string searchText, Action<RestResponse<ProductListResponse>> callback)
        {
            RestRequest request = new RestRequest("Product/List", HttpMethod.GET);
            request.AddParameter("restaurantID", restaurantID);
            request.AddParameter("categoryID", categoryID);

            if (!string.IsNullOrWhiteSpace(searchText))
                request.AddParameter("searchText", searchText);

            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<ProductListResponse>(request, callback);
        }

        /// <summary>
        /// Identifies the product by restaurant and product ID; the detail comes back as a
        /// ProductDetailResponse rather than a BaseResponse wrapper.
        /// </summary>
        public void GetProductDetail(int restaurantID, int productID, Action<RestResponse<ProductDetailResponse>> callback)
        {
            RestRequest request = new RestRequest("Product/Detail", HttpMethod.GET);
            request.AddParameter("restaurantID", restaurantID);
            request.AddParameter("productID", productID);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<ProductDetailResponse>(request, callback);
        }

        #endregion

        #region Cart

         /// <summary>
         /// If no cart token is stored yet, AddSessionParameters attaches only the session token.
         /// The response's string payload goes to the callback untouched; storing it is up to the
         /// caller.
         /// </summary>
         public void CreateCart(int restaurantID, OrderMethod orderMethod, Action<RestResponse<BaseResponse<string>>> callback)
        {
            RestRequest request = new RestRequest("Cart/Create", HttpMethod.POST);
            request.AddParameter("restaurantID", restaurantID);
            request.AddParameter("orderMethod", (byte)orderMethod);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse<string>>(request, callback);
        }

        /// <summary>
        /// Same parameters and response type as CreateCart, posted to a different path.
        /// </summary>
        public void ChangeOrderMethod(int restaurantID, OrderMethod orderMethod, Action<RestResponse<BaseResponse<string>>> callback)
        {
            RestRequest request = new RestRequest("Cart/ChangeOrderMethod", HttpMethod.POST);
            request.AddParameter("restaurantID", restaurantID);
            request.AddParameter("orderMethod", (byte)orderMethod);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse<string>>(request, callback);
        }

        /// <summary>
        /// The same byte value is sent under both orderMethod and deliveryType. The item list goes
        /// out as one parameter holding the JSON text from IJsonHelper, not as repeated fields.
        /// </summary>
        public void AddToCart(int restaurantID, OrderMethod orderMethod, List<AddToCartCartItemDTO> items, Action<RestResponse<CartResponse>> callback)
        {
            RestRequest request = new RestRequest("Cart/Add", HttpMethod.POST);
            request.AddParameter("restaurantID", restaurantID);
            request.AddParameter("orderMethod", (byte)orderMethod);
            request.AddParameter("deliveryType", (byte)orderMethod);

            request.AddParameter("items", this._jsonHelper.SerializeObject(items));

            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<CartResponse>(request, callback);
        }

        /// <summary>
        /// Both IDs are optional. With both null the request has no parameters of its own, and the
        /// cart is identified by the attached cart token alone.
        /// </summary>
        public void GetCartList(int? paymentMethodID, int? addressID, Action<RestResponse<CartListResponse>> callback)
        {
            RestRequest request = new RestRequest("Cart/List", HttpMethod.GET);

            if (paymentMethodID.HasValue)
                request.AddParameter("paymentMethodID", paymentMethodID.Value);

            if (addressID.HasValue)
                request.AddParameter("addressID", addressID.Value);

            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<CartListResponse>(request, callback);
        }

        /// <summary>
        /// quantity is a byte, which limits one update to values from 0 to 255. The item is named
        /// by both cartItemID and productID.
        /// </summary>
        public void UpdateCart(int cartItemID, int productID, byte quantity, Action<RestResponse<CartResponse>> callback)
        {
            RestRequest request = new RestRequest("Cart/Update", HttpMethod.POST);
            request.AddParameter("cartItemID", cartItemID);
            request.AddParameter("productID", productID);
            request.AddParameter("quantity", quantity);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<CartResponse>(request, callback);
        }

        /// <summary>
        /// Names only the cart item; which cart it belongs to comes from the attached token.
        /// </summary>
        public void RemoveFromCart(int cartItemID, Action<RestResponse<CartResponse>> callback)
        {
            RestRequest request = new RestRequest("Cart/Remove", HttpMethod.POST);
            request.AddParameter("cartItemID", cartItemID);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<CartResponse>(request, callback);
        }

        /// <summary>
        /// Has no parameters of its own, so the answer depends entirely on the stored tokens.
        /// </summary>
        public void GetCartItemCount(Action<RestResponse<CartResponse>> callback)
        {
            RestRequest request = new RestRequest("Cart/ItemCount", HttpMethod.GET);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<CartResponse>(request, callback);
        }

        /// <summary>
        /// The coupon code is sent as given, with no empty check.
        /// </summary>
        public void ApplyCoupon(string couponCode, Action<RestResponse<CartResponse>> callback)
        {
            RestRequest request = new RestRequest("Cart/ApplyCoupon", HttpMethod.POST);
            request.AddParameter("couponCode", couponCode);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<CartResponse>(request, callback);
        }

        /// <summary>
        /// Takes no code, so whatever coupon applies to the token's cart is the one targeted.
        /// </summary>
        public void RemoveCoupon(Action<RestResponse<CartResponse>> callback)
        {
            RestRequest request = new RestRequest("Cart/RemoveCoupon", HttpMethod.POST);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<CartResponse>(request, callback);
        }


        #endregion

        /// <summary>
        /// Lists delivery areas for one restaurant.
        /// </summary>
        public void GetDeliveryAreaList(int restaurantID, Action<RestResponse<BaseResponse<List<DeliveryAreaDTO>>>> callback)
        {
            RestRequest request = new RestRequest("DeliveryArea/List", HttpMethod.GET);
            request.AddParameter("restaurantID", restaurantID);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse<List<DeliveryAreaDTO>>>(request, callback);
        }

        /// <summary>
        /// The address lists form a chain: states by company here, towns by state next, then
        /// districts by town.
        /// </summary>
        public void GetStateProvinceList(int companyID, Action<RestResponse<BaseResponse<List<StateProvinceDTO>>>> callback)
        {
            RestRequest request = new RestRequest("StateProvince/List", HttpMethod.GET);
            request.AddParameter("companyID", companyID);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse<List<StateProvinceDTO>>>(request, callback);
        }

        /// <summary>
        /// Needs the state ID picked from GetStateProvinceList's result, plus the company.
        /// </summary>
        public void GetCityTownList(int companyID, int stateProvinceID, Action<RestResponse<BaseResponse<List<CityTownDTO>>>> callback)
        {
            RestRequest request = new RestRequest("CityTown/List", HttpMethod.GET);
            request.AddParameter("companyID", companyID);
            request.AddParameter("stateProvinceID", stateProvinceID);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse<List<CityTownDTO>>>(request, callback);
        }

        /// <summary>
        /// Always adds searchText, even when it is null or empty, unlike the optional search text
        /// of RestaurantSearch and GetProductList.
        /// </summary>
        public void DistrictSearch(int companyID, string searchText, Action<RestResponse<BaseResponse<List<DistrictDTO>>>> callback)
        {
            RestRequest request = new RestRequest("District/SearchList", HttpMethod.GET);
            request.AddParameter("companyID", companyID);
            request.AddParameter("searchText", searchText);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse<List<DistrictDTO>>>(request, callback);
        }

        /// <summary>
        /// Needs the town ID from GetCityTownList.
        /// </summary>
        public void GetDistrictList(int companyID, int cityTownID, Action<RestResponse<BaseResponse<List<DistrictDTO>>>> callback)
        {
            RestRequest request = new RestRequest("District/List", HttpMethod.GET);
            request.AddParameter("companyID", companyID);
            request.AddParameter("cityTownID", cityTownID);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse<List<DistrictDTO>>>(request, callback);
        }

        #region Place

        /// <summary>
        /// The terms string is sent unchanged, and the matches come back as PlaceDTO entries.
        /// </summary>
        public void SearchPlace(string terms, Action<RestResponse<BaseResponse<List<PlaceDTO>>>> callback)
        {
            RestRequest request = new RestRequest("Place/Search", HttpMethod.GET);
            request.AddParameter("terms", terms);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse<List<PlaceDTO>>>(request, callback);
        }

        /// <summary>
        /// placeID is a string, unlike the integer IDs used elsewhere in this class.
        /// </summary>
        public void GetPlaceDetail(string placeID, Action<RestResponse<BaseResponse<PlaceDTO>>> callback)
        {
            RestRequest request = new RestRequest("Place/Detail", HttpMethod.GET);
            request.AddParameter("placeID", placeID);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse<PlaceDTO>>(request, callback);
        }

        /// <summary>
        /// Coordinates are converted with invariant culture so the decimal separator is always a
        /// dot. For example, 41.5 is sent as "41.5" even on a device whose culture would print
        /// "41,5".
        /// </summary>
        public void GetPlaceAddress(decimal latitude, decimal longitude, Action<RestResponse<BaseResponse<string>>> callback)
        {
            RestRequest request = new RestRequest("Place/Address", HttpMethod.GET);
            request.AddParameter("latitude", Convert.ToString(latitude, CultureInfo.InvariantCulture));
            request.AddParameter("longitude", Convert.ToString(longitude, CultureInfo.InvariantCulture));
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse<string>>(request, callback);
        }

        #endregion

        #region CustomerAddress

        /// <summary>
        /// Without a restaurantID the request lists the addresses for the attached session with no
        /// restaurant filter.
        /// </summary>
        public void GetAddressList(int? restaurantID, Action<RestResponse<BaseResponse<List<CustomerAddressDTO>>>> callback)
        {
            RestRequest request = new RestRequest("CustomerAddress/List", HttpMethod.GET);

            if (restaurantID.HasValue)
                request.AddParameter("restaurantID", restaurantID.Value);

            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse<List<CustomerAddressDTO>>>(request, callback);
        }

        /// <summary>
        /// Each place level has a name and a nullable ID parameter, and every field is added
        /// unconditionally, nulls included. This differs from GetCheckout and Checkout, which skip
        /// absent optional values.
        /// </summary>
        public void AddAddress(byte addressType, string street1, string street2, string street3, string postalCode, string stateProvinceName, int? stateProvinceID, string cityTownName, int? cityTownID, string districtName, int? districtID, string directions, string phone, 
            Action<RestResponse<BaseResponse>> callback)
        {
            RestRequest request = new RestRequest("CustomerAddress/Add", HttpMethod.POST);
            request.AddParameter("addressType", addressType);
            request.AddParameter("street1", street1);
            request.AddParameter("street2", street2);
            request.AddParameter("street3", street3);
            request.AddParameter("postalCode", postalCode);
            request.AddParameter("stateProvinceName", stateProvinceName);
            request.AddParameter("stateProvinceID", stateProvinceID);
            request.AddParameter("cityTownName", cityTownName);
            request.AddParameter("cityTownID", cityTownID);
            request.AddParameter("districtName", districtName);
            request.AddParameter("districtID", districtID);
            request.AddParameter("directions", directions);
            request.AddParameter("phone", phone);

            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse>(request, callback);
        }

        /// <summary>
        /// Deletes by address ID only; whose address it is comes from the attached tokens.
        /// </summary>
        public void DeleteAddress(int addressID, Action<RestResponse<BaseResponse>> callback)
        {
            RestRequest request = new RestRequest("CustomerAddress/Delete", HttpMethod.POST);
            request.AddParameter("addressID", addressID);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse>(request, callback);
        }

        #endregion

        /// <summary>
        /// Fetches the checkout summary. The optional IDs, orderDate and deliveryOptionType go out
        /// only when present, while usePoints and tip are always sent, tip as the caller's string
        /// without parsing.
        /// </summary>
        public void GetCheckout(int? paymentMethodID, bool usePoints, int? addressID, string tip, DateTime? orderDate, byte? deliveryOptionType, Action<RestResponse<BaseResponse<CheckoutDTO>>> callback)
        {
            RestRequest request = new RestRequest("Checkout", HttpMethod.GET);

            if (paymentMethodID.HasValue)
                request.AddParameter("paymentMethodID", paymentMethodID.Value);

            request.AddParameter("usePoints", usePoints);

            if (addressID.HasValue)
                request.AddParameter("addressID", addressID.Value);

            request.AddParameter("tip", tip);

            if (orderDate.HasValue)
                request.AddParameter("orderDate", orderDate.Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));

            if(deliveryOptionType.HasValue)
                request.AddParameter("deliveryOptionType", deliveryOptionType.Value);

            // Unlike the other calls, the company ID is read from the session service, so
            // _sessionService.Company must be set first. A null Company throws here, before
            // anything is sent.
            request.AddParameter("companyID", _sessionService.Company.ID);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse<CheckoutDTO>>(request, callback);
        }

        /// <summary>
        /// Places the order for the current cart, which the cart token identifies. Optional values
        /// are omitted when null, so the server applies its own defaults for them. updateMobile, when
        /// given, tells whether the phone also becomes the customer's mobile.
        /// </summary>
        public void Checkout(OrderMethod orderMethod, DateTime? orderDate, int? paymentMethodID, byte? numberOfPeople, int? tableID, bool usePoints, string phone, bool? updateMobile, int? addressID, string note, string tip, byte? deliveryOptionType, Action<RestResponse<CheckoutResponse>> callback)
        {

            // Shares the "Checkout" path with GetCheckout; only the POST verb and the parameters
            // set differ.
            RestRequest request = new RestRequest("Checkout", HttpMethod.POST);
            request.AddParameter("orderMethod", (byte)orderMethod);

            // Same invariant date pattern as the other date parameters, so every call sends dates
            // in the same text form.
            if (orderDate.HasValue)
                request.AddParameter("orderDate", orderDate.Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));

            if(paymentMethodID.HasValue)
                request.AddParameter("paymentMethodID", paymentMethodID.Value);

            if(numberOfPeople.HasValue)
                request.AddParameter("numberOfPeople", numberOfPeople.Value);

            if (tableID.HasValue)
                request.AddParameter("tableID", tableID.Value);

            // usePoints, phone, note and tip are added on every call, even when phone, note or tip
            // is null, while the nullable values around them are skipped when absent.
            request.AddParameter("usePoints", usePoints);

            request.AddParameter("phone", phone);

            if (updateMobile.HasValue)
                request.AddParameter("updateMobile", updateMobile.Value);

            if(addressID.HasValue)
                request.AddParameter("addressID", addressID.Value);

            request.AddParameter("note", note);
            request.AddParameter("tip", tip);

            if(deliveryOptionType.HasValue)
                request.AddParameter("deliveryOptionType", deliveryOptionType);

            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<CheckoutResponse>(request, callback);
        }

        /// <summary>
        /// Looks the order up by its string code, not by a numeric ID.
        /// </summary>
        public void GetOrder(string code, Action<RestResponse<BaseResponse<OrderDTO>>> callback)
        {
            RestRequest request = new RestRequest("Order", HttpMethod.GET);
            request.AddParameter("code", code);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse<OrderDTO>>(request, callback);
        }

        /// <summary>
        /// Takes both the company and the order ID; the status payload comes back wrapped in
        /// BaseResponse.
        /// </summary>
        public void GetOrderStatus(int companyID, int orderID, Action<RestResponse<BaseResponse<OrderStatusDTO>>> callback)
        {
            RestRequest request = new RestRequest("Order/Status", HttpMethod.GET);
            request.AddParameter("companyID", companyID);
            request.AddParameter("orderID", orderID);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse<OrderStatusDTO>>(request, callback);
        }

        /// <summary>
        /// orderMethod is a plain int here and goes out as such, rather than through an OrderMethod
        /// cast to byte as in the cart calls.
        /// </summary>
        public void ReOrder(int orderID, int orderMethod, Action<RestResponse<ReOrderResponse>> callback)
        {
            RestRequest request = new RestRequest("Order/ReOrder", HttpMethod.POST);
            request.AddParameter("orderID", orderID);
            request.AddParameter("orderMethod", orderMethod);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<ReOrderResponse>(request, callback);
        }

        /// <summary>
        /// Has no parameters of its own; the list depends on the attached tokens.
        /// </summary>
        public void GetOrders(Action<RestResponse<BaseResponse<List<OrderListDTO>>>> callback)
        {
            RestRequest request = new RestRequest("Order/List", HttpMethod.GET);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse<List<OrderListDTO>>>(request, callback);
        }

        #region Account

        /// <summary>
        /// The credentials are sent as ordinary parameters next to any tokens already stored.
        /// </summary>
        public void Login(int companyID, string email, string password, Action<RestResponse<LoginResponse>> callback)
        {
            RestRequest request = new RestRequest("Account/Login", HttpMethod.POST);
            request.AddParameter("companyID", companyID);
            request.AddParameter("email", email);
            request.AddParameter("password", password);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<LoginResponse>(request, callback);
        }

        /// <summary>
        /// Sends email, mobile and validationCode together with the company. The reply has the same
        /// LoginResponse type as Login.
        /// </summary>
        public void Activate(int companyID, string email, string mobile, string validationCode, Action<RestResponse<LoginResponse>> callback)
        {
            RestRequest request = new RestRequest("Account/Activate", HttpMethod.POST);
            request.AddParameter("companyID", companyID);
            request.AddParameter("email", email);
            request.AddParameter("mobile", mobile);
            request.AddParameter("validationCode", validationCode);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<LoginResponse>(request, callback);
        }
        
        /// <summary>
        /// The validation type goes out as its byte value. The reply is a bare BaseResponse, so the
        /// code itself never reaches the app.
        /// </summary>
        public void SendSmsValidationCode(int companyID, SmsValidationType smsValidationType, string mobile, Action<RestResponse<BaseResponse>> callback)
        {
            RestRequest request = new RestRequest("Account/SendSmsValidationCode", HttpMethod.POST);
            request.AddParameter("companyID", companyID);
            request.AddParameter("smsValidationType", (byte)smsValidationType);
            request.AddParameter("mobile", mobile);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse>(request, callback);
        }

        /// <summary>
        /// Email counterpart of SendSmsValidationCode, with the type again sent as a byte.
        /// </summary>
        public void SendEmailValidationCode(int companyID, EmailValidationType emailValidationType, string email, Action<RestResponse<BaseResponse>> callback)
        {
            RestRequest request = new RestRequest("Account/SendEmailValidationCode", HttpMethod.POST);
            request.AddParameter("companyID", companyID);
            request.AddParameter("emailValidationType", (byte)emailValidationType);
            request.AddParameter("email", email);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse>(request, callback);
        }

        /// <summary>
        /// Sends no account identifier besides the attached tokens.
        /// </summary>
        public void ChangePassword(string password, string newPassword, Action<RestResponse<BaseResponse>> callback)
        {
            RestRequest request = new RestRequest("Account/ChangePassword", HttpMethod.POST);
            request.AddParameter("password", password);
            request.AddParameter("newPassword", newPassword);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse>(request, callback);
        }

        /// <summary>
        /// Pairs the company, email, mobile and validation code with the new password, all as plain
        /// parameters.
        /// </summary>
        public void ResetPassword(int companyID, string email, string mobile, string validationCode, string newPassword, Action<RestResponse<BaseResponse>> callback)
        {
            RestRequest request = new RestRequest("Account/ResetPassword", HttpMethod.POST);
            request.AddParameter("companyID", companyID);
            request.AddParameter("email", email);
            request.AddParameter("mobile", mobile);
            request.AddParameter("validationCode", validationCode);
            request.AddParameter("newPassword", newPassword);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse>(request, callback);
        }

        /// <summary>
        /// Has no parameters beyond the tokens.
        /// </summary>
        public void GetProfile(Action<RestResponse<ProfileResponse>> callback)
        {
            RestRequest request = new RestRequest("Account/Profile", HttpMethod.GET);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<ProfileResponse>(request, callback);
        }

        /// <summary>
        /// Unlike Register, it sends no password or company ID, and birthDate is omitted when null.
        /// The reply type matches GetProfile's.
        /// </summary>
        public void UpdateProfile(string fullName, string email, string mobile, bool isEmailMarketingAllowed, bool isSmsMarketingAllowed, DateTime? birthDate, Action<RestResponse<ProfileResponse>> callback)
        {
            RestRequest request = new RestRequest("Account/UpdateProfile", HttpMethod.POST);
            request.AddParameter("fullName", fullName);
            request.AddParameter("email", email);
            request.AddParameter("mobile", mobile);

            if (birthDate.HasValue)
                request.AddParameter("birthDate", birthDate.Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));

            request.AddParameter("isEmailMarketingAllowed", isEmailMarketingAllowed);
            request.AddParameter("isSmsMarketingAllowed", isSmsMarketingAllowed);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<ProfileResponse>(request, callback);
        }

        /// <summary>
        /// Same field handling as VerifyMobileRegister, with a password in place of a verification
        /// code.
        /// </summary>
        public void Register(int companyID, DeviceType deviceType, string deviceToken, string fullName, string mobile, string email, DateTime? birthDate, string password, bool isEmailMarketingAllowed, bool isSmsMarketingAllowed, Action<RestResponse<RegisterResponse>> callback)
        {
            RestRequest request = new RestRequest("Account/Register", HttpMethod.POST);
            request.AddParameter("companyID", companyID);
            request.AddParameter("deviceType", (byte)deviceType);
            request.AddParameter("deviceToken", deviceToken);
            request.AddParameter("fullName", fullName);
            request.AddParameter("mobile", mobile);
            request.AddParameter("email", email);

            if(birthDate.HasValue)
                request.AddParameter("birthDate", birthDate.Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            
            request.AddParameter("password", password);
            request.AddParameter("isEmailMarketingAllowed", isEmailMarketingAllowed);
            request.AddParameter("isSmsMarketingAllowed", isSmsMarketingAllowed);

            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<RegisterResponse>(request, callback);
        }

        /// <summary>
        /// reservationDate is not nullable, so it is always sent, formatted with the invariant
        /// pattern.
        /// </summary>
        public void MakeReservation(int restaurantID, DateTime reservationDate, byte numberOfPeople, string phone, string note, 
            Action<RestResponse<BaseResponse>> callback)
        {
            RestRequest request = new RestRequest("Reservation/Make", HttpMethod.POST);
            request.AddParameter("restaurantID", restaurantID);
            request.AddParameter("reservationDate", reservationDate.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            request.AddParameter("numberOfPeople", numberOfPeople);
            request.AddParameter("phone", phone);
            request.AddParameter("note", note);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse>(request, callback);
        }

        /// <summary>
        /// Six rating scores travel as byte values next to the free-text message and the email.
        /// </summary>
        public void SendFeedback(int restaurantID, byte taste, byte presantation, byte employee, byte speed, byte price, byte cleanliness, string message, string email, Action<RestResponse<BaseResponse>> callback)
        {
            RestRequest request = new RestRequest("Feedback/Send", HttpMethod.POST);
            request.AddParameter("restaurantID", restaurantID);
            request.AddParameter("taste", taste);
            request.AddParameter("presantation", presantation);
            request.AddParameter("employee", employee);
            request.AddParameter("speed", speed);
            request.AddParameter("price", price);
            request.AddParameter("cleanliness", cleanliness);
            request.AddParameter("message", message);
            request.AddParameter("email", email);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse>(request, callback);
        }
        #endregion

        /// <summary>
        /// Card details go out as plain parameters together with the tokens. This and the following
        /// payment, code and survey methods pass true as the third ExecuteAsync argument, which the
        /// cart and account calls above omit.
        /// </summary>
        public void CreditCardPayment(int orderID, string cardHolder, string cardNumber, int expireMonth, int expireYear, string csc, string postalCode, bool saveCard, Action<RestResponse<BaseResponse<OrderPaymentResultDTO>>> callback)
        {
            RestRequest request = new RestRequest("Payment/CreditCard", HttpMethod.POST);
            request.AddParameter("orderID", orderID);
            request.AddParameter("cardHolder", cardHolder);
            request.AddParameter("cardNumber", cardNumber);
            request.AddParameter("expireMonth", expireMonth);
            request.AddParameter("expireYear", expireYear);
            request.AddParameter("csc", csc);
            request.AddParameter("postalCode", postalCode);
            request.AddParameter("saveCard", saveCard);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse<OrderPaymentResultDTO>>(request, callback, true);
        }

        /// <summary>
        /// Pays with a stored card identified by its token ID instead of raw card details.
        /// </summary>
        public void SavedCreditCardPayment(int orderID, int creditCardTokenID, Action<RestResponse<BaseResponse<OrderPaymentResultDTO>>> callback)
        {
            RestRequest request = new RestRequest("Payment/SavedCreditCard", HttpMethod.POST);
            request.AddParameter("orderID", orderID);
            request.AddParameter("creditCardTokenID", creditCardTokenID);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse<OrderPaymentResultDTO>>(request, callback, true);
        }

        /// <summary>
        /// Sent as GET with orderID and the card token ID as parameters.
        /// </summary>
        public void DeleteSavedCreditCard(int orderID, int creditCardTokenID, Action<RestResponse<BaseResponse>> callback)
        {
            RestRequest request = new RestRequest("Payment/DeleteSavedCreditCard", HttpMethod.GET);
            request.AddParameter("orderID", orderID);
            request.AddParameter("creditCardTokenID", creditCardTokenID);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse>(request, callback, true);
        }

        /// <summary>
        /// Lists the stored cards for the restaurant and payment method.
        /// </summary>
        public void GetSavedCreditCards(int restaurantID, int paymentMethodID, Action<RestResponse<BaseResponse<List<CustomerCreditCardDTO>>>> callback)
        {
            RestRequest request = new RestRequest("Payment/SavedCreditCards", HttpMethod.GET);
            request.AddParameter("restaurantID", restaurantID);
            request.AddParameter("paymentMethodID", paymentMethodID);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse<List<CustomerCreditCardDTO>>>(request, callback, true);
        }

        /// <summary>
        /// Has no parameters of its own; the generated string comes back as the BaseResponse
        /// payload.
        /// </summary>
        public void GenerateCode(Action<RestResponse<BaseResponse<string>>> callback)
        {
            RestRequest request = new RestRequest("Account/GenerateCode", HttpMethod.POST);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse<string>>(request, callback, true);
        }

        /// <summary>
        /// Fetches one survey by ID, passing the same true flag as the payment calls.
        /// </summary>
        public void GetSurvey(int surveyID, Action<RestResponse<BaseResponse<SurveyDTO>>> callback)
        {
            RestRequest request = new RestRequest("Survey", HttpMethod.GET);
            request.AddParameter("surveyID", surveyID);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse<SurveyDTO>>(request, callback, true);
        }

        /// <summary>
        /// The answers are serialized to one JSON string through IJsonHelper, the same way
        /// AddToCart sends its items.
        /// </summary>
        public void CompleteSurvey(int surveyID, List<SurveyQuestionAnswerDTO> answers, Action<RestResponse<BaseResponse<SurveyCompletedDTO>>> callback)
        {
            RestRequest request = new RestRequest("Survey/Complete", HttpMethod.POST);
            request.AddParameter("surveyID", surveyID);
            request.AddParameter("answers", this._jsonHelper.SerializeObject(answers));
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse<SurveyCompletedDTO>>(request, callback, true);
        }

        /// <summary>
        /// Posts only the company ID plus tokens, without the true flag used by the payment and
        /// survey calls.
        /// </summary>
        public void DeleteAccount(int companyID, Action<RestResponse<BaseResponse>> callback)
        {
            RestRequest request = new RestRequest("Account/Delete", HttpMethod.POST);
            request.AddParameter("companyID", companyID);
            this.AddSessionParameters(request);
            _restClient.ExecuteAsync<BaseResponse>(request, callback);
        }

        /// <summary>
        /// Shows one warning for a failed response. A null response yields the connection-error
        /// text. Otherwise the stored tokens are reset for session or cart errors before the
        /// message is chosen, so requests made after this go out without the rejected token.
        /// </summary>
        public void ShowErrorMessage(object parent, BaseResponse response)
        {
            if (response == null)
            {
                this._messageDialog.Show(parent, Lang.Get(LangKey.WARNING), Lang.Get(LangKey.CONNECTION_ERROR), Lang.Get(LangKey.OK));
                return;
            }

            // The session token is set to empty and the cart token to null; AddSessionParameters
            // skips both forms.
            if (response.ErrorCode == (byte)ErrorCode.InvalidSession)
                this._userService.SessionToken = string.Empty;

            if (response.ErrorCode == (byte)ErrorCode.InvalidCart)
                this._userService.CartToken = null;

            // Only a Generic error that carries server text shows that text as-is. Every other
            // code, and a Generic one with empty text, gets the localized message. Example:
            // InvalidCart with Message "x" still shows the ERROR_INVALID_CART text.
            string message = string.Empty;

            if (response == null)
                message = this.GetErrorMessage(ErrorCode.Generic);
            else if (response.ErrorCode == (byte)ErrorCode.Generic && !string.IsNullOrEmpty(response.Message))
                message= response.Message;
            else
                message = this.GetErrorMessage((ErrorCode)response.ErrorCode);

            this._messageDialog.Show(parent, Lang.Get(LangKey.WARNING), message, Lang.Get(LangKey.OK));
        }

        /// <summary>
        /// Same flow as the BaseResponse overload, for callers that hold only a code and a message.
        /// A null code means a connection error and returns after the dialog.
        /// </summary>
        public void ShowErrorMessage(object parent, ErrorCode? errorCode, string message)
        {
            if (!errorCode.HasValue)
            {
                this._messageDialog.Show(parent, Lang.Get(LangKey.WARNING), Lang.Get(LangKey.CONNECTION_ERROR), Lang.Get(LangKey.OK));
                return;
            }

            // Resets the same tokens as the other overload, so both entry points leave
            // IUserService in the same state.
            if (errorCode == ErrorCode.InvalidSession)
                this._userService.SessionToken = string.Empty;

            if (errorCode == ErrorCode.InvalidCart)
                this._userService.CartToken = null;

            // The message argument is kept only when the code is Generic and the text is
            // non-empty; otherwise the lookup replaces it. For example, InvalidCredentials with
            // any text shows ERROR_INVALID_CREDENTIALS.
            if (!errorCode.HasValue)
                message = this.GetErrorMessage(ErrorCode.Generic);
            else if (errorCode != ErrorCode.Generic || string.IsNullOrEmpty(message))
                message = this.GetErrorMessage(errorCode.Value);

            this._messageDialog.Show(parent, Lang.Get(LangKey.WARNING), message, Lang.Get(LangKey.OK));
        }

        /// <summary>
        /// Maps a code to localized text. A value with no enum member, such as a raw server byte
        /// cast to ErrorCode, returns ERROR_UNKNOWN before the switch is reached.
        /// </summary>
        public string GetErrorMessage(ErrorCode errorCode)
        {
            if (!Enum.IsDefined(typeof(ErrorCode), errorCode))
                return Lang.Get(LangKey.ERROR_UNKNOWN);

            switch (errorCode)
            {
                // Formats the code into ERROR_GENERIC_FORMAT; string.Format renders an enum by its
                // member name, so this inserts "Generic".
                case ErrorCode.Generic: return string.Format(Lang.Get(LangKey.ERROR_GENERIC_FORMAT), errorCode);
                case ErrorCode.InvalidEmail: return Lang.Get(LangKey.ERROR_INVALID_EMAIL);
                case ErrorCode.InvalidMobilNumber: return Lang.Get(LangKey.ERROR_INVALID_MOBILE_PHONE); 
                case ErrorCode.InvalidActivationCode: return Lang.Get(LangKey.ERROR_INVALID_ACTIVATION_CODE);
                case ErrorCode.MobileNumberAlreadyRegistered: return Lang.Get(LangKey.ERROR_MOBILE_NUMBER_ALREADY_REGISTERED);
                case ErrorCode.EmailAlreadyRegistered: return Lang.Get(LangKey.ERROR_EMAIL_ALREADY_REGISTERED);
                case ErrorCode.InvalidSession: return Lang.Get(LangKey.ERROR_INVALID_SESSION);
                case ErrorCode.InvalidCart: return Lang.Get(LangKey.ERROR_INVALID_CART);
                case ErrorCode.InvalidCredentials: return Lang.Get(LangKey.ERROR_INVALID_CREDENTIALS);
                case ErrorCode.Closed: return Lang.Get(LangKey.ERROR_STORE_CLOSED);
                case ErrorCode.OutOfWorkingTime: return Lang.Get(LangKey.ERROR_OUT_OF_WORKING_TIME);
                case ErrorCode.InvalidDeliveryAddress: return Lang.Get(LangKey.ERROR_INVALID_DELIVERY_ADDRESS);
                case ErrorCode.InvalidDeliveryMinAmount: return Lang.Get(LangKey.ERROR_INVALID_DELIVERY_MIN_AMOUNT);
                case ErrorCode.InvalidDeliveryPayment: return Lang.Get(LangKey.ERROR_INVALID_DELIVERY_PAYMENT);
                case ErrorCode.InsufficientPoints: return Lang.Get(LangKey.ERROR_INSUFFICIENT_POINTS);
                case ErrorCode.CreditCardPaymentFailed: return Lang.Get(LangKey.ERROR_CREDIT_CARD_PAYMENT_FAILED);
                case ErrorCode.InvalidOrderCode: return Lang.Get(LangKey.ERROR_INVALID_ORDER_CODE);
                case ErrorCode.InvalidCouponCode: return Lang.Get(LangKey.ERROR_INVALID_COUPON_CODE);
                case ErrorCode.MenuUpdated: return Lang.Get(LangKey.ERROR_MENU_UPDATED);
                case ErrorCode.AddressValidationFailed: return Lang.Get(LangKey.ERROR_ADDRESS_VALIDATION_FAILED);
                case ErrorCode.RestaurantIsOutOfCapacity: return Lang.Get(LangKey.ERROR_RESTAURANT_CAPACITY);
                // Reached only by defined members without a case of their own, because undefined
                // values have already returned ERROR_UNKNOWN. Each is formatted by name into the
                // generic text.
                default: return string.Format(Lang.Get(LangKey.ERROR_GENERIC_FORMAT), errorCode);
            }
        }
    }
}

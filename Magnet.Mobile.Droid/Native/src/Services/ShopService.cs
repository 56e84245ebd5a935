/*
 * Wraps the restaurant ordering backend's REST endpoints for the mobile app. Each request method
 * builds a new RestRequest from a relative path and an HTTP verb, adds named parameters, and
 * passes it to the shared IRestClient with the caller's callback. Results, typed as the generic
 * response class, reach the caller only through that callback. The constructor writes the base
 * URLs from the static fields onto the injected client before any request can be made. Two
 * ShowErrorMessage overloads turn a failed response or error code into a localized warning dialog,
 * clearing the user service's session or cart token on matching codes. Both overloads use
 * GetErrorMessage to map a code to its text.
 */
using Magnet.Mobile.DTO;
using Magnet.Mobile.Helpers;
using System;
using System.Collections.Generic;

namespace Magnet.Mobile.Services
{
    /// <summary>
    /// Holds no per-request state: every method creates its own RestRequest, so calls never share
    /// or reuse request objects.
    /// </summary>
    public class ShopService
    {
        /// <summary>
        /// Shared client configured by the constructor. Every request method in the class sends
        /// through its ExecuteAsync.
        /// </summary>
        private IRestClient _restClient;
        /// <summary>
        /// Used only by the two error handlers, which clear its session or cart token when the
        /// server reports them as invalid.
        /// </summary>
        private IUserService _userService;
        /// <summary>
        /// Used only by AddToCart, to turn the cart item options into one JSON string parameter.
        /// </summary>
        private IJsonHelper _jsonHelper;
        /// <summary>
        /// Used only by the ShowErrorMessage overloads to show warning dialogs.
        /// </summary>
        private IMessageDialog _messageDialog;

        /// <summary>
        /// Static and not readonly, so the value a constructor reads is whatever these fields hold
        /// at that moment. Clients set up by earlier instances keep the values they were given.
        /// </summary>
        private static string REST_API_BASE_URL = "https://api.foodorder.example/v1/";
        private static string REST_API_BASE_SECURE_URL = "https://api.foodorder.example/v1/";

        public ShopService(IRestClient restClient, IUserService userService, IJsonHelper jsonHelper, IMessageDialog messageDialog)
        {
            _restClient = restClient;
            // Writes onto the injected client object itself, so any other holder of the same
            // client sees these URLs too. The paths used below are relative, so they depend on a
            // base URL being set here first.
            _restClient.BaseUrl = REST_API_BASE_URL;
            _restClient.BaseSecureUrl = REST_API_BASE_SECURE_URL;

            _userService = userService;
            _jsonHelper = jsonHelper;
            _messageDialog = messageDialog;
        }

        public void GetCompany(int companyID, DeviceType deviceType, string version, string sessionToken, Action<RestResponse<CompanyResponse>> callback)
        {
            var method = new RestRequest("Company/DetailV2", HttpMethod.GET);

            method.AddParameter("companyID", companyID);
            // Enum arguments are sent as their numeric byte value, not their name; every enum
            // parameter in this class is cast this way.
            method.AddParameter("deviceType", (byte)deviceType);
            method.AddParameter("version", version);
            method.AddParameter("sessionToken", sessionToken);

            // Returns as soon as the request is handed off; success or failure reaches the caller
            // only through callback. forceSecure is false here, as in every method except
            // CreditCardPayment, SavedCreditCardPayment and GenerateCode.
            _restClient.ExecuteAsync<CompanyResponse>(method, callback, forceSecure: false);
        }

        /// <summary>
        /// Registers the device token for the given company and session; the reply carries only the
        /// common BaseResponse fields.
        /// </summary>
        public void SubscribePushNotification(int companyID, string sessionToken, DeviceType deviceType, string deviceToken, Action<RestResponse<BaseResponse>> callback)
        {
            var method = new RestRequest("Notification/SubscribePush", HttpMethod.POST);

            method.AddParameter("companyID", companyID);
            method.AddParameter("sessionToken", sessionToken);
            method.AddParameter("deviceType", (byte)deviceType);
            method.AddParameter("deviceToken", deviceToken);

            _restClient.ExecuteAsync<BaseResponse>(method, callback, forceSecure: false);
        }

        public void VerifyMobileStart(int companyID, string sessionToken, string mobile, Action<RestResponse<BaseResponse>> callback)
        {
            var method = new RestRequest("Account/VerifyMobileStart", HttpMethod.POST);

            method.AddParameter("companyID", companyID);
            method.AddParameter("sessionToken", sessionToken);
            method.AddParameter("mobile", mobile);

            _restClient.ExecuteAsync<BaseResponse>(method, callback, forceSecure: false);
        }

        /// <summary>
        /// Sends the same company, session and mobile parameters as VerifyMobileStart, plus the
        /// code to check.
        /// </summary>
        public void VerifyMobileCheck(int companyID, string sessionToken, string mobile, string code, Action<RestResponse<BaseResponse>> callback)
        {
            var method = new RestRequest("Account/VerifyMobileCheck", HttpMethod.POST);

            method.AddParameter("companyID", companyID);
            method.AddParameter("sessionToken", sessionToken);
            method.AddParameter("mobile", mobile);
            method.AddParameter("code", code);

            _restClient.ExecuteAsync<BaseResponse>(method, callback, forceSecure: false);
        }

        /// <summary>
        /// The only restaurant lookup sent as POST; the other restaurant queries use GET.
        /// </summary>
        public void RestaurantSearch(int companyID, string searchText, Action<RestResponse<BaseResponse<List<RestaurantDTO>>>> callback)
        {
            var method = new RestRequest("Restaurant/Search", HttpMethod.POST);

            method.AddParameter("companyID", companyID);
            method.AddParameter("searchText", searchText);

            _restClient.ExecuteAsync<BaseResponse<List<RestaurantDTO>>>(method, callback, forceSecure: false);
        }

        /// <summary>
        /// Lists order methods across a company, while GetRestaurantOrderMethod below returns a
        /// single DTO for one restaurant.
        /// </summary>
        public void GetRestaurantOrderMethods(int companyID, Action<RestResponse<BaseResponse<List<RestaurantOrderMethodDTO>>>> callback)
        {
            var method = new RestRequest("Restaurant/OrderMethods", HttpMethod.GET);

            method.AddParameter("companyID", companyID);

            _restClient.ExecuteAsync<BaseResponse<List<RestaurantOrderMethodDTO>>>(method, callback, forceSecure: false);
        }

        public void GetRestaurantOrderMethod(int restaurantID, Action<RestResponse<BaseResponse<RestaurantOrderMethodDTO>>> callback)
        {
            var method = new RestRequest("Restaurant/OrderMethod", HttpMethod.GET);

            method.AddParameter("restaurantID", restaurantID);

            _restClient.ExecuteAsync<BaseResponse<RestaurantOrderMethodDTO>>(method, callback, forceSecure: false);
        }

        public void GetRestaurantTables(int restaurantID, Action<RestResponse<BaseResponse<List<RestaurantTableDTO>>>> callback)
        {
            var method = new RestRequest("Restaurant/Tables", HttpMethod.GET);

            method.AddParameter("restaurantID", restaurantID);

            _restClient.ExecuteAsync<BaseResponse<List<RestaurantTableDTO>>>(method, callback, forceSecure: false);
        }

        public void GetCategoryList(int restaurantID, Action<RestResponse<CategoryListResponse>> callback)
        {
            var method = new RestRequest("Category/List", HttpMethod.GET);

            method.AddParameter("restaurantID", restaurantID);

            _restClient.ExecuteAsync<CategoryListResponse>(method, callback, forceSecure: false);
        }

        /// <summary>
        /// Products are filtered by both restaurant and category, so a category ID from
        /// GetCategoryList is only meaningful together with the same restaurantID.
        /// </summary>
        public void GetProductList(int restaurantID, int categoryID, Action<RestResponse<ProductListResponse>> callback)
        {
            var method = new RestRequest("Product/List", HttpMethod.GET);

            method.AddParameter("restaurantID", restaurantID);
            method.AddParameter("categoryID", categoryID);

            _restClient.ExecuteAsync<ProductListResponse>(method, callback, forceSecure: false);
        }

        public void GetProductDetail(int restaurantID, int productID, Action<RestResponse<ProductDetailResponse>> callback)
        {
            var method = new RestRequest("Product/Detail", HttpMethod.GET);

            method.AddParameter("restaurantID", restaurantID);
            method.AddParameter("productID", productID);

            _restClient.ExecuteAsync<ProductDetailResponse>(method, callback, forceSecure: false);
        }

        public void AddToCart(int restaurantID, string sessionToken, OrderMethod orderMethod, string cartToken, int productID, int? productSizeID, int quantity, List<CartItemOptionDTO> options, Action<RestResponse<CartResponse>> callback)
        {
            var method = new RestRequest("Cart/Add", HttpMethod.POST);

            method.AddParameter("restaurantID", restaurantID);
            method.AddParameter("sessionToken", sessionToken);
            // The order method goes under the key deliveryType here, while Checkout sends the same
            // enum under orderMethod.
            method.AddParameter("deliveryType", (byte)orderMethod);
            method.AddParameter("cartToken", cartToken);
            method.AddParameter("productID", productID);
            // The size is added only when set, so a product without sizes sends no productSizeID
            // key at all rather than an empty one.
            if (productSizeID.HasValue)
                method.AddParameter("productSizeID", productSizeID);
            method.AddParameter("quantity", quantity);
            // All options travel as a single JSON string instead of one parameter per option. What
            // an empty or null list turns into depends on IJsonHelper.
            method.AddParameter("options", _jsonHelper.SerializeObject(options));

            _restClient.ExecuteAsync<CartResponse>(method, callback, forceSecure: false);
        }

        public void GetCartList(string sessionToken, string cartToken, int? paymentMethodID, int? addressID, Action<RestResponse<CartListResponse>> callback)
        {
            var method = new RestRequest("Cart/List", HttpMethod.GET);

            method.AddParameter("sessionToken", sessionToken);
            method.AddParameter("cartToken", cartToken);
            // Optional filters are added only when present, using .Value so the parameter is a
            // plain int; a null leaves the key out entirely.
            if (paymentMethodID.HasValue)
                method.AddParameter("paymentMethodID", paymentMethodID.Value);
            if (addressID.HasValue)
                method.AddParameter("addressID", addressID.Value);

            _restClient.ExecuteAsync<CartListResponse>(method, callback, forceSecure: false);
        }

        /// <summary>
        /// quantity is a byte here, so only 0 to 255 can be sent, while AddToCart takes an int.
        /// Unlike AddToCart, no session token is sent: the cart is identified by cartToken alone,
        /// as in the other cart-token methods below.
        /// </summary>
        public void UpdateCart(string cartToken, int cartItemID, int productID, byte quantity, Action<RestResponse<CartResponse>> callback)
        {
            var method = new RestRequest("Cart/Update", HttpMethod.POST);

            method.AddParameter("cartToken", cartToken);
            method.AddParameter("cartItemID", cartItemID);
            method.AddParameter("productID", productID);
            method.AddParameter("quantity", quantity);

            _restClient.ExecuteAsync<CartResponse>(method, callback, forceSecure: false);
        }

        public void RemoveFromCart(string cartToken, int cartItemID, Action<RestResponse<CartResponse>> callback)
        {
            var method = new RestRequest("Cart/Remove", HttpMethod.POST);

            method.AddParameter("cartToken", cartToken);
            method.AddParameter("cartItemID", cartItemID);

            _restClient.ExecuteAsync<CartResponse>(method, callback, forceSecure: false);
        }

        /// <summary>
        /// The count comes back in the same CartResponse type used by the cart-changing calls.
        /// </summary>
        public void GetCartItemCount(string cartToken, Action<RestResponse<CartResponse>> callback)
        {
            var method = new RestRequest("Cart/ItemCount", HttpMethod.GET);

            method.AddParameter("cartToken", cartToken);

            _restClient.ExecuteAsync<CartResponse>(method, callback, forceSecure: false);
        }

        /// <summary>
        /// Applying and removing a coupon both return a CartResponse; removal needs only the cart
        /// token, not the code.
        /// </summary>
        public void ApplyCoupon(string cartToken, string couponCode, Action<RestResponse<CartResponse>> callback)
        {
            var method = new RestRequest("Cart/ApplyCoupon", HttpMethod.POST);

            method.AddParameter("cartToken", cartToken);
            method.AddParameter("couponCode", couponCode);

            _restClient.ExecuteAsync<CartResponse>(method, callback, forceSecure: false);
        }

        public void RemoveCoupon(string cartToken, Action<RestResponse<CartResponse>> callback)
        {
            var method = new RestRequest("Cart/RemoveCoupon", HttpMethod.POST);

            method.AddParameter("cartToken", cartToken);

            _restClient.ExecuteAsync<CartResponse>(method, callback, forceSecure: false);
        }

        public void GetDeliveryAreaList(int restaurantID, Action<RestResponse<BaseResponse<List<DeliveryAreaDTO>>>> callback)
        {
            var method = new RestRequest("DeliveryArea/List", HttpMethod.GET);

            method.AddParameter("restaurantID", restaurantID);

            _restClient.ExecuteAsync<BaseResponse<List<DeliveryAreaDTO>>>(method, callback, forceSecure: false);
        }

        /// <summary>
        /// First of three chained lookups: the stateProvinceID picked from this list feeds
        /// GetCityTownList, whose cityTownID in turn feeds GetDistrictList.
        /// </summary>
        public void GetStateProvinceList(int companyID, Action<RestResponse<BaseResponse<List<StateProvinceDTO>>>> callback)
        {
            var method = new RestRequest("StateProvince/List", HttpMethod.GET);

            method.AddParameter("companyID", companyID);

            _restClient.ExecuteAsync<BaseResponse<List<StateProvinceDTO>>>(method, callback, forceSecure: false);
        }

        public void GetCityTownList(int companyID, int stateProvinceID, Action<RestResponse<BaseResponse<List<CityTownDTO>>>> callback)
        {
            var method = new RestRequest("CityTown/List", HttpMethod.GET);

            method.AddParameter("companyID", companyID);
            method.AddParameter("stateProvinceID", stateProvinceID);

            _restClient.ExecuteAsync<BaseResponse<List<CityTownDTO>>>(method, callback, forceSecure: false);
        }

        public void GetDistrictList(int companyID, int cityTownID, Action<RestResponse<BaseResponse<List<DistrictDTO>>>> callback)
        {
            var method = new RestRequest("District/List", HttpMethod.GET);

            method.AddParameter("companyID", companyID);
            method.AddParameter("cityTownID", cityTownID);

            _restClient.ExecuteAsync<BaseResponse<List<DistrictDTO>>>(method, callback, forceSecure: false);
        }

        /// <summary>
        /// restaurantID is optional and left out when null, so the same call serves both a
        /// restaurant-specific and an unrestricted address list.
        /// </summary>
        public void GetAddressList(string sessionToken, int? restaurantID, Action<RestResponse<BaseResponse<List<CustomerAddressDTO>>>> callback)
        {
            var method = new RestRequest("CustomerAddress/List", HttpMethod.GET);

            method.AddParameter("sessionToken", sessionToken);
            if (restaurantID.HasValue)
                method.AddParameter("restaurantID", restaurantID.Value);

            _restClient.ExecuteAsync<BaseResponse<List<CustomerAddressDTO>>>(method, callback, forceSecure: false);
        }

        /// <summary>
        /// Each level of the address pairs a free-text name with an optional ID taken from the
        /// state, city and district lists above.
        /// </summary>
        public void AddAddress(string sessionToken, byte addressType, string street1, string street2, string street3, string postalCode, string stateProvinceName, int? stateProvinceID, string cityTownName, int? cityTownID, string districtName, int? districtID, string directions, string phone, Action<RestResponse<BaseResponse>> callback)
        {
            var method = new RestRequest("CustomerAddress/Add", HttpMethod.POST);

            method.AddParameter("sessionToken", sessionToken);
            // addressType is a raw byte rather than an enum, so the caller chooses the numeric
            // code directly.
            method.AddParameter("addressType", addressType);
            method.AddParameter("street1", street1);
            method.AddParameter("street2", street2);
            method.AddParameter("street3", street3);
            method.AddParameter("postalCode", postalCode);
            method.AddParameter("stateProvinceName", stateProvinceName);
            // Unlike the other methods, these nullable IDs are passed to AddParameter as they are,
            // even when null; how a null is encoded is left to RestRequest.
            method.AddParameter("stateProvinceID", stateProvinceID);
            method.AddParameter("cityTownName", cityTownName);
            method.AddParameter("cityTownID", cityTownID);
            method.AddParameter("districtName", districtName);
            method.AddParameter("districtID", districtID);
            method.AddParameter("directions", directions);
            method.AddParameter("phone", phone);

            _restClient.ExecuteAsync<BaseResponse>(method, callback, forceSecure: false);
        }

        public void DeleteAddress(string sessionToken, int addressID, Action<RestResponse<BaseResponse>> callback)
        {
            var method = new RestRequest("CustomerAddress/Delete", HttpMethod.POST);

            method.AddParameter("sessionToken", sessionToken);
            method.AddParameter("addressID", addressID);

            _restClient.ExecuteAsync<BaseResponse>(method, callback, forceSecure: false);
        }

        /// <summary>
        /// Same Checkout path as the method below, but sent as GET with a
        /// BaseResponse&lt;CheckoutDTO&gt; result, using only the cart, payment, points and address
        /// inputs.
        /// </summary>
        public void GetCheckout(string sessionToken, string cartToken, int? paymentMethodID, bool usePoints, int? addressID, Action<RestResponse<BaseResponse<CheckoutDTO>>> callback)
        {
            var method = new RestRequest("Checkout", HttpMethod.GET);

            method.AddParameter("sessionToken", sessionToken);
            method.AddParameter("cartToken", cartToken);
            if (paymentMethodID.HasValue)
                method.AddParameter("paymentMethodID", paymentMethodID.Value);
            // usePoints is always sent, true or false, while the nullable inputs around it are
            // left out when absent.
            method.AddParameter("usePoints", usePoints);
            if (addressID.HasValue)
                method.AddParameter("addressID", addressID.Value);

            _restClient.ExecuteAsync<BaseResponse<CheckoutDTO>>(method, callback, forceSecure: false);
        }

        /// <summary>
        /// Places the order: the POST counterpart of GetCheckout, returning a CheckoutResponse
        /// instead of the BaseResponse wrapper.
        /// </summary>
        public void Checkout(string sessionToken, string cartToken, OrderMethod orderMethod, DateTime? orderDate, int? paymentMethodID, byte? numberOfPeople, int? tableID, bool usePoints, string phone, bool updateMobile, int? addressID, string note, Action<RestResponse<CheckoutResponse>> callback)
        {
            var method = new RestRequest("Checkout", HttpMethod.POST);

            method.AddParameter("sessionToken", sessionToken);
            method.AddParameter("cartToken", cartToken);
            method.AddParameter("orderMethod", (byte)orderMethod);
            if (orderDate.HasValue)
                method.AddParameter("orderDate", orderDate.Value);
            if (paymentMethodID.HasValue)
                method.AddParameter("paymentMethodID", paymentMethodID.Value);
            if (numberOfPeople.HasValue)
                method.AddParameter("numberOfPeople", numberOfPeople.Value);
            // numberOfPeople and tableID are optional, so callers whose order method does not use
            // them can pass null and send neither key.
            if (tableID.HasValue)
                method.AddParameter("tableID", tableID.Value);
            method.AddParameter("usePoints", usePoints);
            // phone, updateMobile and note are always added, even when phone or note is null,
            // unlike the optional IDs above.
            method.AddParameter("phone", phone);
            method.AddParameter("updateMobile", updateMobile);
            if (addressID.HasValue)
                method.AddParameter("addressID", addressID.Value);
            method.AddParameter("note", note);

            _restClient.ExecuteAsync<CheckoutResponse>(method, callback, forceSecure: false);
        }

        /// <summary>
        /// Looks an order up by its code string, while GetOrderStatus below takes the numeric
        /// orderID.
        /// </summary>
        public void GetOrder(string sessionToken, string code, Action<RestResponse<BaseResponse<OrderDTO>>> callback)
        {
            var method = new RestRequest("Order", HttpMethod.GET);

            method.AddParameter("sessionToken", sessionToken);
            method.AddParameter("code", code);

            _restClient.ExecuteAsync<BaseResponse<OrderDTO>>(method, callback, forceSecure: false);
        }

        public void GetOrderStatus(string sessionToken, int orderID, Action<RestResponse<BaseResponse<OrderStatusDTO>>> callback)
        {
            var method = new RestRequest("Order/Status", HttpMethod.GET);

            method.AddParameter("sessionToken", sessionToken);
            method.AddParameter("orderID", orderID);

            _restClient.ExecuteAsync<BaseResponse<OrderStatusDTO>>(method, callback, forceSecure: false);
        }

        /// <summary>
        /// This GET and the POST below mirror the GetCheckout and Checkout pair, but identify an
        /// existing order by orderID instead of a cart token and use the Checkout/PosOrder path.
        /// </summary>
        public void GetPosOrderCheckout(string sessionToken, int orderID, int? paymentMethodID, bool usePoints, Action<RestResponse<BaseResponse<PosOrderCheckoutDTO>>> callback)
        {
            var method = new RestRequest("Checkout/PosOrder", HttpMethod.GET);

            method.AddParameter("sessionToken", sessionToken);
            method.AddParameter("orderID", orderID);
            if (paymentMethodID.HasValue)
                method.AddParameter("paymentMethodID", paymentMethodID.Value);
            method.AddParameter("usePoints", usePoints);

            _restClient.ExecuteAsync<BaseResponse<PosOrderCheckoutDTO>>(method, callback, forceSecure: false);
        }

        /// <summary>
        /// Same inputs as GetPosOrderCheckout plus phone and updateMobile; the result type is the
        /// CheckoutResponse also returned by Checkout.
        /// </summary>
        public void PosOrderCheckout(string sessionToken, int orderID, int? paymentMethodID, bool usePoints, string phone, bool updateMobile, Action<RestResponse<CheckoutResponse>> callback)
        {
            var method = new RestRequest("Checkout/PosOrder", HttpMethod.POST);

            method.AddParameter("sessionToken", sessionToken);
            method.AddParameter("orderID", orderID);
            if (paymentMethodID.HasValue)
                method.AddParameter("paymentMethodID", paymentMethodID.Value);
            method.AddParameter("usePoints", usePoints);
            method.AddParameter("phone", phone);
            method.AddParameter("updateMobile", updateMobile);

            _restClient.ExecuteAsync<CheckoutResponse>(method, callback, forceSecure: false);
        }

        public void Login(int companyID, string email, string password, Action<RestResponse<LoginResponse>> callback)
        {
            var method = new RestRequest("Account/Login", HttpMethod.POST);

            method.AddParameter("companyID", companyID);
            method.AddParameter("email", email);
            method.AddParameter("password", password);

            _restClient.ExecuteAsync<LoginResponse>(method, callback, forceSecure: false);
        }

        /// <summary>
        /// Returns the same LoginResponse type as Login, so callers can handle a successful
        /// activation the same way as a login.
        /// </summary>
        public void Activate(int companyID, string email, string mobile, string validationCode, Action<RestResponse<LoginResponse>> callback)
        {
            var method = new RestRequest("Account/Activate", HttpMethod.POST);

            method.AddParameter("companyID", companyID);
            method.AddParameter("email", email);
            method.AddParameter("mobile", mobile);
            method.AddParameter("validationCode", validationCode);

            _restClient.ExecuteAsync<LoginResponse>(method, callback, forceSecure: false);
        }

        /// <summary>
        /// The validation type enum is sent as a byte, like every other enum here.
        /// </summary>
        public void SendSmsValidationCode(int companyID, SmsValidationType smsValidationType, string mobile, Action<RestResponse<BaseResponse>> callback)
        {
            var method = new RestRequest("Account/SendSmsValidationCode", HttpMethod.POST);

            method.AddParameter("companyID", companyID);
            method.AddParameter("smsValidationType", (byte)smsValidationType);
            method.AddParameter("mobile", mobile);

            _restClient.ExecuteAsync<BaseResponse>(method, callback, forceSecure: false);
        }

        public void SendEmailValidationCode(int companyID, EmailValidationType emailValidationType, string email, Action<RestResponse<BaseResponse>> callback)
        {
            var method = new RestRequest("Account/SendEmailValidationCode", HttpMethod.POST);

            method.AddParameter("companyID", companyID);
            method.AddParameter("emailValidationType", (byte)emailValidationType);
            method.AddParameter("email", email);

            _restClient.ExecuteAsync<BaseResponse>(method, callback, forceSecure: false);
        }

        public void ChangePassword(string sessionToken, string password, string newPassword, Action<RestResponse<BaseResponse>> callback)
        {
            var method = new RestRequest("Account/ChangePassword", HttpMethod.POST);

            method.AddParameter("sessionToken", sessionToken);
            method.AddParameter("password", password);
            method.AddParameter("newPassword", newPassword);

            _restClient.ExecuteAsync<BaseResponse>(method, callback, forceSecure: false);
        }

        /// <summary>
        /// Sends both email and mobile together with the validation code; which of them the server
        /// checks is decided on its side.
        /// </summary>
        public void ResetPassword(int companyID, string email, string mobile, string validationCode, string newPassword, Action<RestResponse<BaseResponse>> callback)
        {
            var method = new RestRequest("Account/ResetPassword", HttpMethod.POST);

            method.AddParameter("companyID", companyID);
            method.AddParameter("email", email);
            method.AddParameter("mobile", mobile);
            method.AddParameter("validationCode", validationCode);
            method.AddParameter("newPassword", newPassword);

            _restClient.ExecuteAsync<BaseResponse>(method, callback, forceSecure: false);
        }

        public void GetProfile(string sessionToken, Action<RestResponse<ProfileResponse>> callback)
        {
            var method = new RestRequest("Account/Profile", HttpMethod.GET);

            method.AddParameter("sessionToken", sessionToken);

            _restClient.ExecuteAsync<ProfileResponse>(method, callback, forceSecure: false);
        }

        /// <summary>
        /// The updated profile comes back in the same ProfileResponse type that GetProfile returns.
        /// </summary>
        public void UpdateProfile(string sessionToken, string fullName, string email, string mobile, Action<RestResponse<ProfileResponse>> callback)
        {
            var method = new RestRequest("Account/UpdateProfile", HttpMethod.POST);

            method.AddParameter("sessionToken", sessionToken);
            method.AddParameter("fullName", fullName);
            method.AddParameter("email", email);
            method.AddParameter("mobile", mobile);

            _restClient.ExecuteAsync<ProfileResponse>(method, callback, forceSecure: false);
        }

        /// <summary>
        /// Registration carries the device type and token alongside the account fields.
        /// </summary>
        public void Register(int companyID, DeviceType deviceType, string deviceToken, string fullName, string email, string password, Action<RestResponse<RegisterResponse>> callback)
        {
            var method = new RestRequest("Account/Register", HttpMethod.POST);

            method.AddParameter("companyID", companyID);
            method.AddParameter("deviceType", (byte)deviceType);
            method.AddParameter("deviceToken", deviceToken);
            method.AddParameter("fullName", fullName);
            method.AddParameter("email", email);
            method.AddParameter("password", password);

            _restClient.ExecuteAsync<RegisterResponse>(method, callback, forceSecure: false);
        }

        public void MakeReservation(string sessionToken, int restaurantID, DateTime reservationDate, byte numberOfPeople, string phone, string note, Action<RestResponse<BaseResponse>> callback)
        {
            var method = new RestRequest("Reservation/Make", HttpMethod.POST);

            method.AddParameter("sessionToken", sessionToken);
            method.AddParameter("restaurantID", restaurantID);
            // The "s" pattern gives yyyy-MM-ddTHH:mm:ss: seconds are kept, fractional seconds
            // dropped, and no offset is written whatever the DateTime's Kind. A local 19:30 and a
            // UTC 19:30 therefore produce the same string.
            method.AddParameter("reservationDate", reservationDate.ToString("s"));
            // numberOfPeople is a byte, so at most 255 can be sent.
            method.AddParameter("numberOfPeople", numberOfPeople);
            method.AddParameter("phone", phone);
            method.AddParameter("note", note);

            _restClient.ExecuteAsync<BaseResponse>(method, callback, forceSecure: false);
        }

        /// <summary>
        /// Each of the six ratings is a byte and is sent as given; this method applies no range
        /// check.
        /// </summary>
        public void SendFeedback(int restaurantID, string sessionToken, byte taste, byte presantation, byte employee, byte speed, byte price, byte cleanliness, string message, string email, Action<RestResponse<BaseResponse>> callback)
        {
            var method = new RestRequest("Feedback/Send", HttpMethod.POST);

            method.AddParameter("restaurantID", restaurantID);
            method.AddParameter("sessionToken", sessionToken);
            method.AddParameter("taste", taste);
            method.AddParameter("presantation", presantation);
            method.AddParameter("employee", employee);
            method.AddParameter("speed", speed);
            method.AddParameter("price", price);
            method.AddParameter("cleanliness", cleanliness);
            method.AddParameter("message", message);
            method.AddParameter("email", email);

            _restClient.ExecuteAsync<BaseResponse>(method, callback, forceSecure: false);
        }

        /// <summary>
        /// Card details go out as separate parameters. This is one of only three calls that pass
        /// forceSecure as true.
        /// </summary>
        public void CreditCardPayment(string sessionToken, int orderID, string cardHolder, string cardNumber, int expireMonth, int expireYear, string csc, string postalCode, bool saveCard, Action<RestResponse<BaseResponse>> callback)
        {
            var method = new RestRequest("Payment/CreditCard", HttpMethod.POST);

            method.AddParameter("sessionToken", sessionToken);
            method.AddParameter("orderID", orderID);
            method.AddParameter("cardHolder", cardHolder);
            method.AddParameter("cardNumber", cardNumber);
            method.AddParameter("expireMonth", expireMonth);
            method.AddParameter("expireYear", expireYear);
            method.AddParameter("csc", csc);
            method.AddParameter("postalCode", postalCode);
            method.AddParameter("saveCard", saveCard);

            _restClient.ExecuteAsync<BaseResponse>(method, callback, forceSecure: true);
        }

        /// <summary>
        /// Pays with a stored card, identified by creditCardTokenID, instead of sending card
        /// details; it also forces secure mode.
        /// </summary>
        public void SavedCreditCardPayment(string sessionToken, int orderID, int creditCardTokenID, Action<RestResponse<BaseResponse>> callback)
        {
            var method = new RestRequest("Payment/SavedCreditCard", HttpMethod.POST);

            method.AddParameter("sessionToken", sessionToken);
            method.AddParameter("orderID", orderID);
            method.AddParameter("creditCardTokenID", creditCardTokenID);

            _restClient.ExecuteAsync<BaseResponse>(method, callback, forceSecure: true);
        }

        /// <summary>
        /// The generated value comes back as a string inside BaseResponse&lt;string&gt;; like the
        /// payment calls, it passes forceSecure as true.
        /// </summary>
        public void GenerateCode(string sessionToken, Action<RestResponse<BaseResponse<string>>> callback)
        {
            var method = new RestRequest("Account/GenerateCode", HttpMethod.POST);

            method.AddParameter("sessionToken", sessionToken);

            _restClient.ExecuteAsync<BaseResponse<string>>(method, callback, forceSecure: true);
        }

        /// <summary>
        /// Shows the warning for a failed call, given its response object; a null response stands
        /// for a call that never produced one.
        /// </summary>
        public void ShowErrorMessage(object parent, BaseResponse response)
        {
            if (response == null)
            {
                // A null response counts as a transport failure: the connection-error text is
                // shown and no token is touched.
                _messageDialog.Show(parent, Lang.Get(LangKey.WARNING), Lang.Get(LangKey.CONNECTION_ERROR), Lang.Get(LangKey.OK));
                return;
            }

            if (response.ErrorCode == (byte)ErrorCode.InvalidSession)
            {
                // The session token is cleared to an empty string, while the cart token below is
                // set to null; code testing either token must expect these forms.
                _userService.SessionToken = string.Empty;
            }

            if (response.ErrorCode == (byte)ErrorCode.InvalidCart)
            {
                _userService.CartToken = null;
            }

            // Server text is used only when ErrorCode is exactly 1 and Message is non-empty. For
            // example, code 1 with Message "Table taken" shows "Table taken", while code 1 with an
            // empty Message falls through to the localized text.
            var message = string.Empty;

            if (response == null)
            {
                message = GetErrorMessage(ErrorCode.Generic);
            }
            else if (response.ErrorCode == 1 && !string.IsNullOrEmpty(response.Message))
            {
                // Backend'ten hata mesajı dönmüş
                message = response.Message;
            }
            else
            {
                // The raw byte is cast without a check, so a value with no enum member still
                // reaches GetErrorMessage, which returns the unknown-error text for it.
                message = GetErrorMessage((ErrorCode)response.ErrorCode);
            }

            // Title and button are always the localized WARNING and OK; only the body varies.
            _messageDialog.Show(parent, Lang.Get(LangKey.WARNING), message, Lang.Get(LangKey.OK));
        }

        /// <summary>
        /// Overload for callers that hold a parsed code and message instead of a response object. A
        /// null code plays the role of a null response and shows the connection-error text.
        /// </summary>
        public void ShowErrorMessage(object parent, ErrorCode? errorCode, string message)
        {
            if (!errorCode.HasValue)
            {
                _messageDialog.Show(parent, Lang.Get(LangKey.WARNING), Lang.Get(LangKey.CONNECTION_ERROR), Lang.Get(LangKey.OK));
                return;
            }

            // Clears the same tokens, in the same forms, as the response overload, so both paths
            // leave the user service in the same state for a given code.
            if (errorCode == ErrorCode.InvalidSession)
            {
                _userService.SessionToken = string.Empty;
            }

            if (errorCode == ErrorCode.InvalidCart)
            {
                _userService.CartToken = null;
            }

            if (!errorCode.HasValue)
            {
                message = GetErrorMessage(ErrorCode.Generic);
            }
            else if (errorCode != ErrorCode.Generic || string.IsNullOrEmpty(message))
            {
                // The caller's message is kept only for Generic with non-empty text. For example,
                // (Generic, "Sold out") shows "Sold out"; (InvalidEmail, "anything") shows the
                // localized invalid-email text; (Generic, "") shows the generic template.
                message = GetErrorMessage(errorCode.Value);
            }

            _messageDialog.Show(parent, Lang.Get(LangKey.WARNING), message, Lang.Get(LangKey.OK));
        }

        /// <summary>
        /// Maps a code to localized text without showing anything, so it can be used outside the
        /// dialog helpers; both ShowErrorMessage overloads rely on it.
        /// </summary>
        public string GetErrorMessage(ErrorCode errorCode)
        {
            // Catches values cast from raw bytes that match no member, returning the unknown-error
            // text before the switch is reached.
            if (!Enum.IsDefined(typeof(ErrorCode), errorCode))
            {
                return Lang.Get(LangKey.ERROR_UNKNOWN);
            }

            switch (errorCode)
            {
                case ErrorCode.Generic:
                    // string.Format renders an enum argument through ToString, which yields the
                    // member name, so the template receives "Generic" rather than a number.
                    return string.Format(Lang.Get(LangKey.ERROR_GENERIC_FORMAT), errorCode);
                case ErrorCode.InvalidEmail:
                    return Lang.Get(LangKey.ERROR_INVALID_EMAIL);
                case ErrorCode.InvalidMobilNumber:
                    return Lang.Get(LangKey.ERROR_INVALID_MOBILE_PHONE);
                case ErrorCode.InvalidActivationCode:
                    return Lang.Get(LangKey.ERROR_INVALID_ACTIVATION_CODE);
                case ErrorCode.MobileNumberAlreadyRegistered:
                    return Lang.Get(LangKey.ERROR_MOBILE_NUMBER_ALREADY_REGISTERED);
                case ErrorCode.EmailAlreadyRegistered:
                    return Lang.Get(LangKey.ERROR_EMAIL_ALREADY_REGISTERED);
                case ErrorCode.InvalidSession:
                    return Lang.Get(LangKey.ERROR_INVALID_SESSION);
                case ErrorCode.InvalidCart:
                    return Lang.Get(LangKey.ERROR_INVALID_CART);
                case ErrorCode.InvalidCredentials:
                    return Lang.Get(LangKey.ERROR_INVALID_CREDENTIALS);
                case ErrorCode.Closed:
                    return Lang.Get(LangKey.ERROR_STORE_CLOSED);
                case ErrorCode.OutOfWorkingTime:
                    return Lang.Get(LangKey.ERROR_OUT_OF_WORKING_TIME);
                case ErrorCode.InvalidDeliveryAddress:
                    return Lang.Get(LangKey.ERROR_INVALID_DELIVERY_ADDRESS);
                case ErrorCode.InvalidDeliveryMinAmount:
                    return Lang.Get(LangKey.ERROR_INVALID_DELIVERY_MIN_AMOUNT);
                case ErrorCode.InvalidDeliveryPayment:
                    return Lang.Get(LangKey.ERROR_INVALID_DELIVERY_PAYMENT);
                case ErrorCode.InsufficientPoints:
                    return Lang.Get(LangKey.ERROR_INSUFFICIENT_POINTS);
                case ErrorCode.CreditCardPaymentFailed:
                    return Lang.Get(LangKey.ERROR_CREDIT_CARD_PAYMENT_FAILED);
                case ErrorCode.InvalidOrderCode:
                    return Lang.Get(LangKey.ERROR_INVALID_ORDER_CODE);
                case ErrorCode.InvalidCouponCode:
                    return Lang.Get(LangKey.ERROR_INVALID_COUPON_CODE);
                case ErrorCode.MenuUpdated:
                    return Lang.Get(LangKey.ERROR_MENU_UPDATED);
                case ErrorCode.AddressValidationFailed:
                    return Lang.Get(LangKey.ERROR_ADDRESS_VALIDATION_FAILED);
                // Reached only by defined members not listed above; each gets the generic template
                // filled with its own member name.
                default:
                    return string.Format(Lang.Get(LangKey.ERROR_GENERIC_FORMAT), errorCode);
            }
        }
    }
}

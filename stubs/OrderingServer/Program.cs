// Stands in for the ordering backend that the app calls (001 ShopService, ../../../shared/API.md), which can't be had here.
// This file: the HTTP host and every call of 001's ShopService under /v1/ (GET parameters in the query, POST parameters in
// a form body, tokens as ordinary parameters), the pages of the redirect payment, the restaurant staff's answers to orders
// and the images it serves.
// Every answer is HTTP 200 with an app DTO serialized by Newtonsoft's defaults; a business error is its ErrorCode.
using System.Globalization;
using System.Text;
using Magnet.Mobile.DTO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OrderingServer;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
var app = builder.Build();
var db = Db.Load(app.Configuration["data"] ?? Path.Combine(AppContext.BaseDirectory, "data.json"));
const string Png = "iVBORw0KGgoAAAANSUhEUgAAAAQAAAAECAIAAAAmkwkpAAAAEElEQVR42mM4pqEBRwzEcQDN4xFht/bQ1AAAAABJRU5ErkJggg==";
var generic = ErrorCode.Generic;

// Keeps of a view only what the DTO class holds, so the JSON is exactly what the app reads.
static T Out<T>(object view) => JToken.FromObject(view).ToObject<T>();
static bool Has(string text, string part) => text != null && text.Contains(part.Trim(), StringComparison.OrdinalIgnoreCase);
static string Digits(string s) => new((s ?? "").Where(char.IsDigit).ToArray());
static bool Blank(string s) => string.IsNullOrWhiteSpace(s);
object Ok() => new BaseResponse();

void On(string verb, string path, Func<Req, object> handler) =>
    app.MapMethods("/v1/" + path, new[] { verb }, async (HttpContext ctx) =>
    {
        var q = new Req { Db = db, Host = $"{ctx.Request.Scheme}://{ctx.Request.Host}" };
        foreach (var (k, v) in ctx.Request.Query) q.P[k] = v.ToString();
        if (ctx.Request.HasFormContentType) foreach (var (k, v) in await ctx.Request.ReadFormAsync()) q.P[k] = v.ToString();
        object result;
        lock (db)
            try { result = handler(q); }
            catch (ApiError e) { result = new BaseResponse(e.Code, e.Text); }
            catch (Exception e) when (e is FormatException or OverflowException or JsonException or ArgumentException)
            { result = new BaseResponse((ushort)generic, "Bad request: " + e.Message); }
        ctx.Response.ContentType = "application/json; charset=utf-8";
        await ctx.Response.WriteAsync(JsonConvert.SerializeObject(result).Replace("{host}", q.Host));
    });

// ---- Company

On("GET", "Company/Preview", q =>
{
    var code = q.I("code");
    var co = db.Companies.Find(c => c.PreviewCodes.Contains(code)) ?? db.Companies.Find(c => c.ID == code)
        ?? throw new ApiError(generic, "Unknown preview code");
    return Out<BaseResponse<CompanyPreviewDTO>>(new { Data = new {
        co.ID, co.Name, SplashImageData = Png, IconImageData = Png, LogoImageData = Png, HeaderImageData = Png, BackgroundImageData = Png } });
});
On("GET", "Company/DetailV2", q =>
{
    var co = db.CompanyOf(q.I("companyID"));
    var detail = (JObject)co.Detail.DeepClone();
    detail["ID"] = co.ID; detail["Name"] = co.Name;
    detail["Restaurants"] = JArray.FromObject(co.Restaurants.Select(Db.RestaurantView));
    var me = q.Me;
    return Out<CompanyResponse>(new { Company = detail, Update = co.App?.UpdateFor(q.S("version")), Profile = me?.CompanyID == co.ID ? me.Profile : null });
});
On("GET", "Company/Policy", q => Out<BaseResponse<PolicyDTO>>(new { Data =
    db.CompanyOf(q.I("companyID")).Policies.Find(p => p.PolicyType == q.I("policyType")) ?? throw new ApiError(generic, "Unknown policy") }));
On("POST", "Notification/SubscribePush", q =>
{
    var co = db.CompanyOf(q.I("companyID"));
    if (Blank(q.S("deviceToken"))) throw new ApiError(generic, "deviceToken is required");
    db.PushTokens[q.S("deviceToken")] = (co.ID, (byte)q.I("deviceType"), q.Me?.ID);
    return Ok();
});

// ---- Account (codes "sent" by SMS or e-mail are always 1234)

Customer Find(int companyID, string email = null, string mobile = null) => db.Customers.Find(c => c.CompanyID == companyID &&
    (!Blank(email) && string.Equals(c.Email, email.Trim(), StringComparison.OrdinalIgnoreCase) ||
     Digits(mobile).Length > 0 && Digits(c.Mobile) == Digits(mobile)));
void Issue(string key) => db.Codes[key] = "1234";
void Check(string key, string code) { if (!db.Codes.TryGetValue(key, out var c) || c != code?.Trim()) throw new ApiError(ErrorCode.InvalidActivationCode); }
string SmsKey(string mobile) => Digits(mobile).Length >= 7 ? "sms:" + Digits(mobile) : throw new ApiError(ErrorCode.InvalidMobilNumber);
string MailKey(string email) => email != null && email.Contains('@') ? "mail:" + email.Trim() : throw new ApiError(ErrorCode.InvalidEmail);
Customer Register(Req q, string password, bool mobileValidated)
{
    var co = db.CompanyOf(q.I("companyID"));
    string email = q.S("email")?.Trim(), mobile = q.S("mobile")?.Trim();
    MailKey(email);
    if (!Blank(mobile) && Find(co.ID, mobile: mobile) != null) throw new ApiError(ErrorCode.MobileNumberAlreadyRegistered);
    if (Find(co.ID, email: email) != null) throw new ApiError(ErrorCode.EmailAlreadyRegistered);
    var c = new Customer
    {
        ID = db.NextID(), CompanyID = co.ID, FullName = q.S("fullName"), Email = email, Mobile = mobile, Password = password,
        BirthDate = q.Date("birthDate"), IsMobileValidated = mobileValidated,
        IsEmailMarketingAllowed = q.B("isEmailMarketingAllowed"), IsSmsMarketingAllowed = q.B("isSmsMarketingAllowed")
    };
    db.Customers.Add(c);
    if (!Blank(q.S("deviceToken"))) db.PushTokens[q.S("deviceToken")] = (co.ID, (byte)(q.NI("deviceType") ?? 0), c.ID);
    return c;
}

On("POST", "Account/VerifyMobileStart", q => { db.CompanyOf(q.I("companyID")); Issue(SmsKey(q.S("mobile"))); return Ok(); });
On("POST", "Account/VerifyMobileCheck", q =>
{
    var key = SmsKey(q.S("mobile"));
    Check(key, q.S("code"));
    var c = Find(q.I("companyID"), mobile: q.S("mobile"));
    if (c == null) return Out<BaseResponse<VerifyMobileDTO>>(new { Data = new { SessionToken = "" } });   // no account yet: the app registers
    c.IsMobileValidated = true; db.Codes.Remove(key);
    return Out<BaseResponse<VerifyMobileDTO>>(new { Data = new { SessionToken = db.Login(c), c.Profile } });
});
On("POST", "Account/VerifyMobileRegister", q =>
{
    var key = SmsKey(q.S("mobile"));
    Check(key, q.S("code"));
    var c = Register(q, null, true);
    db.Codes.Remove(key);
    return Out<RegisterResponse>(new { CustomerStatus = CustomerStatus.Active, SessionToken = db.Login(c), c.Profile });
});
On("POST", "Account/Register", q =>
{
    if (Blank(q.S("password"))) throw new ApiError(generic, "A password is required");
    var c = Register(q, q.S("password"), false);
    c.IsWaitingForEmail = db.CompanyOf(c.CompanyID).EmailActivation;
    if (c.IsWaitingForEmail)
    {
        Issue(MailKey(c.Email));
        return Out<RegisterResponse>(new { CustomerStatus = CustomerStatus.WaitingForEmailActivation });
    }
    return Out<RegisterResponse>(new { CustomerStatus = CustomerStatus.Active, SessionToken = db.Login(c), c.Profile });
});
On("POST", "Account/Login", q =>
{
    var c = Find(q.I("companyID"), email: q.S("email"));
    if (c?.Password == null || c.Password != q.S("password")) throw new ApiError(ErrorCode.InvalidCredentials);
    if (c.IsWaitingForEmail) throw new ApiError(ErrorCode.EmailValidationRequired);
    return Out<LoginResponse>(new { SessionToken = db.Login(c), c.Profile });
});
On("POST", "Account/Activate", q =>
{
    var byMail = !Blank(q.S("email"));
    var c = Find(q.I("companyID"), q.S("email"), q.S("mobile")) ?? throw new ApiError(byMail ? ErrorCode.InvalidEmail : ErrorCode.InvalidMobilNumber);
    var key = byMail ? MailKey(q.S("email")) : SmsKey(q.S("mobile"));
    Check(key, q.S("validationCode"));
    db.Codes.Remove(key);
    if (!byMail) c.IsMobileValidated = true; else c.IsWaitingForEmail = false;
    return Out<LoginResponse>(new { SessionToken = db.Login(c), c.Profile });
});
On("POST", "Account/SendSmsValidationCode", q =>
{
    var key = SmsKey(q.S("mobile"));
    if (q.I("smsValidationType") == (int)SmsValidationType.LostPassword && Find(q.I("companyID"), mobile: q.S("mobile")) == null)
        throw new ApiError(ErrorCode.InvalidMobilNumber);
    Issue(key);
    return Ok();
});
On("POST", "Account/SendEmailValidationCode", q =>
{
    var key = MailKey(q.S("email"));
    if (q.I("emailValidationType") == (int)EmailValidationType.LostPassword && Find(q.I("companyID"), email: q.S("email")) == null)
        throw new ApiError(ErrorCode.InvalidEmail);
    Issue(key);
    return Ok();
});
On("POST", "Account/ResetPassword", q =>
{
    var byMail = !Blank(q.S("email"));
    var c = Find(q.I("companyID"), q.S("email"), q.S("mobile")) ?? throw new ApiError(byMail ? ErrorCode.InvalidEmail : ErrorCode.InvalidMobilNumber);
    var key = byMail ? MailKey(q.S("email")) : SmsKey(q.S("mobile"));
    Check(key, q.S("validationCode"));
    if (Blank(q.S("newPassword"))) throw new ApiError(generic, "A new password is required");
    c.Password = q.S("newPassword"); db.Codes.Remove(key);
    return Ok();
});
On("POST", "Account/ChangePassword", q =>
{
    var c = q.Auth();
    if (c.Password != null && c.Password != q.S("password")) throw new ApiError(ErrorCode.InvalidCredentials);
    if (Blank(q.S("newPassword"))) throw new ApiError(generic, "A new password is required");
    c.Password = q.S("newPassword");
    return Ok();
});
On("GET", "Account/Profile", q => Out<ProfileResponse>(new { q.Auth().Profile }));
On("POST", "Account/UpdateProfile", q =>
{
    var c = q.Auth();
    string email = q.S("email")?.Trim(), mobile = q.S("mobile")?.Trim();
    MailKey(email);
    if (Find(c.CompanyID, email: email) is { } e && e != c) throw new ApiError(ErrorCode.EmailAlreadyRegistered);
    if (!Blank(mobile) && Find(c.CompanyID, mobile: mobile) is { } m && m != c) throw new ApiError(ErrorCode.MobileNumberAlreadyRegistered);
    if (Digits(mobile) != Digits(c.Mobile)) c.IsMobileValidated = false;
    c.FullName = q.S("fullName"); c.Email = email; c.Mobile = mobile;
    c.IsEmailMarketingAllowed = q.B("isEmailMarketingAllowed"); c.IsSmsMarketingAllowed = q.B("isSmsMarketingAllowed");
    if (q.Date("birthDate") is { } birth) c.BirthDate = birth;
    return Out<ProfileResponse>(new { c.Profile });
});
On("POST", "Account/GenerateCode", q => Out<BaseResponse<string>>(new { Data = $"{q.Auth().ID:D6}{Random.Shared.Next(1000000):D6}" }));
On("POST", "Account/Delete", q =>
{
    var c = q.Auth();
    if (c.CompanyID != q.I("companyID")) throw new ApiError(generic, "The account belongs to another company");
    db.Customers.Remove(c);
    foreach (var t in db.Sessions.Where(s => s.Value == c.ID).Select(s => s.Key).ToList()) db.Sessions.Remove(t);
    return Ok();
});

// ---- Restaurants and menu

On("POST", "Restaurant/Search", q =>
{
    var co = db.CompanyOf(q.I("companyID"));
    string text = q.S("searchText"); var district = q.NI("districtID");
    return Out<BaseResponse<List<RestaurantDTO>>>(new { Data = co.Restaurants
        .Where(r => (Blank(text) || Has(r.Name, text) || Has(r.Address, text)) &&
                    (district == null || r.DeliveryAreas.Any(a => a.DistrictIDs.Contains(district.Value))))
        .Select(Db.RestaurantView) });
});
On("GET", "Restaurant/OrderMethods", q => Out<BaseResponse<List<RestaurantOrderMethodDTO>>>(new { Data = db.CompanyOf(q.I("companyID")).Restaurants
    .Select(r => new { RestaurantID = r.ID, OrderMethods = r.OrderMethods.Select(m => Db.MethodView(r, m, DateTime.Now)) }) }));
On("GET", "Restaurant/Tables", q => Out<BaseResponse<List<RestaurantTableDTO>>>(new { Data = db.RestaurantOf(q.I("restaurantID")).Item2.Tables }));
On("GET", "Restaurant/Table", q => Out<BaseResponse<RestaurantTableDTO>>(new { Data = db.RestaurantOf(q.I("restaurantID")).Item2.Tables
    .Find(t => string.Equals(t.Code, q.S("code")?.Trim(), StringComparison.OrdinalIgnoreCase)) ?? throw new ApiError(generic, "Unknown table code") }));

object CategoryView(Company co, Category c) => new { c.ID, c.ParentID, HasChildren = co.Categories.Any(x => x.ParentID == c.ID), c.Name, c.Description, c.Image };
On("GET", "Menu", q =>
{
    var (co, r) = db.RestaurantOf(q.I("restaurantID"));
    if (co.ID != q.I("companyID")) throw new ApiError(generic, "Unknown restaurant");
    return Out<BaseResponse<List<CategoryProductListDTO>>>(new { Data = co.Categories
        .Select(c => new { Category = CategoryView(co, c), ProductList = co.Products.Where(p => p.CategoryID == c.ID).Select(p => db.ProductView(co, p)).ToList() })
        .Where(x => x.ProductList.Count > 0) });
});
On("GET", "Category/List", q =>
{
    var (co, r) = db.RestaurantOf(q.I("restaurantID")); var parent = q.NI("parentID");
    return Out<CategoryListResponse>(new { OrderMethods = r.OrderMethods.Select(m => Db.MethodView(r, m, DateTime.Now)),
        CategoryList = co.Categories.Where(c => c.ParentID == parent).Select(c => CategoryView(co, c)) });
});
On("GET", "Product/List", q =>
{
    var (co, _) = db.RestaurantOf(q.I("restaurantID")); var category = q.I("categoryID"); var text = q.S("searchText");
    return Out<ProductListResponse>(new { ProductList = co.Products
        .Where(p => (category == 0 || p.CategoryID == category) && (Blank(text) || Has(p.Name, text) || Has(p.ShortDescription, text)))
        .Select(p => db.ProductView(co, p)) });
});
On("GET", "Product/Detail", q =>
{
    var (co, _) = db.RestaurantOf(q.I("restaurantID"));
    var p = co.Products.Find(x => x.ID == q.I("productID")) ?? throw new ApiError(ErrorCode.MenuUpdated);
    return Out<ProductDetailResponse>(new { ProductDetail = db.ProductView(co, p) });
});

// ---- Cart

void CheckMethod(Restaurant r, int m) { if (r.Method(m) == null) throw new ApiError(ErrorCode.Closed, "The restaurant does not offer this order method"); }
Cart NewCart(Company co, Restaurant r, byte m)
{
    CheckMethod(r, m);
    var c = new Cart { Token = Db.NewToken(), CompanyID = co.ID, RestaurantID = r.ID, OrderMethod = m };
    return db.Carts[c.Token] = c;
}
// Prices one item from the menu and checks its choices: a size when the product has sizes, one value for each single
// select, Min..Max values for a multi-select (0/0 = any number). A combo child gets its price from the main item's value.
Line MakeLine(Company co, AddToCartCartItemDTO item, Line parent, List<OptionValue> picked)
{
    var p = co.Products.Find(x => x.ID == item.ProductID) ?? throw new ApiError(ErrorCode.MenuUpdated);
    var size = item.ProductSizeID == null ? null : p.Sizes.Find(s => s.ID == item.ProductSizeID) ?? throw new ApiError(ErrorCode.MenuUpdated);
    if (size == null && p.Sizes.Count > 0) throw new ApiError(generic, $"Select a size of {p.Name}");
    var options = p.Options.Concat(size?.Options ?? new()).ToList();
    var chosen = item.Options ?? new();
    foreach (var o in chosen)
        picked.Add(options.Find(x => x.ID == o.ProductOptionID)?.Values.Find(v => v.ID == o.OptionValueID) ?? throw new ApiError(ErrorCode.MenuUpdated));
    foreach (var o in options)
    {
        var n = chosen.Count(x => x.ProductOptionID == o.ID);
        if (o.IsMultiSelect ? !(o.MinSelected == 0 && o.MaxSelected == 0) && (n < o.MinSelected || n > o.MaxSelected) : n != 1)
            throw new ApiError(generic, $"Select {o.Name} of {p.Name}");
    }
    return new Line
    {
        ID = db.NextID(), ParentID = parent?.ID, ProductID = p.ID, ProductSizeID = size?.ID, Quantity = parent?.Quantity ?? item.Quantity,
        Name = size == null ? p.Name : $"{p.Name} ({size.Name})", Description = string.Join(", ", picked.Select(v => v.Name)),
        Note = item.Note, Price = (parent == null ? size?.Price ?? p.Price : 0) + picked.Sum(v => v.Price), Options = chosen
    };
}
// Adds a main item and its combo children (ParentIndex 0), each child linked by a value chosen on the main item.
void AddItems(Company co, Cart cart, List<AddToCartCartItemDTO> items)
{
    if (items == null || items.Count == 0 || items[0].ParentIndex != null) throw new ApiError(generic, "No item to add");
    if (items[0].Quantity < 1) throw new ApiError(generic, "The quantity must be at least 1");
    var links = new List<OptionValue>();
    var lines = new List<Line> { MakeLine(co, items[0], null, links) };
    foreach (var child in items.Skip(1))
    {
        if (child.ParentIndex != 0 || !links.Any(v => v.ProductID == child.ProductID && v.ProductSizeID == child.ProductSizeID))
            throw new ApiError(ErrorCode.MenuUpdated);
        lines.Add(MakeLine(co, child, lines[0], new()));
    }
    cart.Items.AddRange(lines);
}
object CartReply(Req q, Cart c) => Out<CartResponse>(new
    { CartToken = c.Token, CartItemCount = c.Count, Data = Db.CartView(c, db.Price(c, q.Me, null, null, false, null, null)) });

On("POST", "Cart/Create", q =>
{
    var (co, r) = db.RestaurantOf(q.I("restaurantID"));
    return Out<BaseResponse<string>>(new { Data = NewCart(co, r, (byte)q.I("orderMethod")).Token });
});
On("POST", "Cart/ChangeOrderMethod", q =>
{
    var (co, r) = db.RestaurantOf(q.I("restaurantID")); var m = (byte)q.I("orderMethod");
    var cart = q.Cart;
    if (cart == null) return Out<BaseResponse<string>>(new { Data = NewCart(co, r, m).Token });
    CheckMethod(r, m);
    if (cart.RestaurantID != r.ID) { cart.Items.Clear(); cart.Coupon = null; cart.RestaurantID = r.ID; cart.CompanyID = co.ID; }
    cart.OrderMethod = m;
    return Out<BaseResponse<string>>(new { Data = cart.Token });
});
On("POST", "Cart/Add", q =>
{
    var (co, r) = db.RestaurantOf(q.I("restaurantID")); var m = (byte)q.I("orderMethod");
    var cart = q.Cart;
    if (cart != null && cart.RestaurantID != r.ID) throw new ApiError(ErrorCode.InvalidCart);
    var items = JsonConvert.DeserializeObject<List<AddToCartCartItemDTO>>(q.S("items") ?? "");
    cart ??= NewCart(co, r, m);
    if (cart.OrderMethod != m) { CheckMethod(r, m); cart.OrderMethod = m; }
    AddItems(co, cart, items);
    return CartReply(q, cart);
});
On("GET", "Cart/List", q =>
{
    var cart = q.Cart;
    if (cart == null) return Out<CartListResponse>(new { Tax = new TaxDTO() });
    return Out<CartListResponse>(Db.CartView(cart, db.Price(cart, q.Me, q.NI("paymentMethodID"), q.NI("addressID"), false, null, null)));
});
On("POST", "Cart/Update", q =>
{
    var cart = q.NeedCart(); var quantity = q.I("quantity");
    var line = cart.Items.Find(l => l.ID == q.I("cartItemID") && l.ParentID == null && l.ProductID == q.I("productID"))
        ?? throw new ApiError(generic, "The item is not in the cart");
    if (quantity < 1) cart.RemoveAll(line.ID);
    else foreach (var l in cart.Items.Where(l => l == line || l.ParentID == line.ID)) l.Quantity = quantity;
    return CartReply(q, cart);
});
On("POST", "Cart/Remove", q =>
{
    var cart = q.NeedCart(); var id = q.I("cartItemID");
    if (cart.RemoveAll(id) == 0) throw new ApiError(generic, "The item is not in the cart");
    return CartReply(q, cart);
});
On("GET", "Cart/ItemCount", q => q.Cart is { } c ? CartReply(q, c) : new CartResponse());
On("POST", "Cart/ApplyCoupon", q =>
{
    var cart = q.NeedCart();
    var coupon = db.Coupons.Find(c => c.Code.Equals(q.S("couponCode")?.Trim() ?? "", StringComparison.OrdinalIgnoreCase));
    if (coupon == null || cart.Items.Sum(i => i.Price * i.Quantity) < coupon.MinAmount) throw new ApiError(ErrorCode.InvalidCouponCode);
    cart.Coupon = coupon.Code;
    return CartReply(q, cart);
});
On("POST", "Cart/RemoveCoupon", q => { var cart = q.NeedCart(); cart.Coupon = null; return CartReply(q, cart); });

// ---- Places and addresses

On("GET", "DeliveryArea/List", q => Out<BaseResponse<List<DeliveryAreaDTO>>>(new { Data = db.RestaurantOf(q.I("restaurantID")).Item2.DeliveryAreas }));
On("GET", "StateProvince/List", q => Out<BaseResponse<List<StateProvinceDTO>>>(new { Data = db.CompanyOf(q.I("companyID")).States.Select(s => new { s.ID, s.Name }) }));
On("GET", "CityTown/List", q => Out<BaseResponse<List<CityTownDTO>>>(new { Data = db.CompanyOf(q.I("companyID")).States
    .Where(s => s.ID == q.I("stateProvinceID")).SelectMany(s => s.Cities).Select(c => new { c.ID, c.Name }) }));
On("GET", "District/List", q => Out<BaseResponse<List<DistrictDTO>>>(new { Data = db.CompanyOf(q.I("companyID")).States
    .SelectMany(s => s.Cities).Where(c => c.ID == q.I("cityTownID")).SelectMany(c => c.Districts) }));
On("GET", "District/SearchList", q => Out<BaseResponse<List<DistrictDTO>>>(new { Data = db.CompanyOf(q.I("companyID")).Districts
    .Where(d => !Blank(q.S("searchText")) && Has(d.Name, q.S("searchText"))) }));
On("GET", "Place/Search", q => Out<BaseResponse<List<PlaceDTO>>>(new { Data = db.Places.Where(p =>
    !Blank(q.S("terms")) && q.S("terms").Split(' ', StringSplitOptions.RemoveEmptyEntries).All(w => Has(p.Description, w))) }));
On("GET", "Place/Detail", q => Out<BaseResponse<PlaceDTO>>(new { Data = db.Places.Find(p => p.PlaceID == q.S("placeID")) ?? throw new ApiError(generic, "Unknown place") }));
On("GET", "Place/Address", q =>
{
    decimal lat = q.D("latitude"), lng = q.D("longitude");
    var p = db.Places.MinBy(p => Math.Pow((double)(p.Geometry.Location.Lat - lat), 2) + Math.Pow((double)(p.Geometry.Location.Lng - lng), 2));
    return Out<BaseResponse<string>>(new { Data = p?.Description ?? throw new ApiError(generic, "No address here") });
});

// An address is valid for a restaurant when one of its delivery areas covers its district, the cart reaches the area's
// minimum and delivery is open now.
IEnumerable<JObject> AddressViews(Customer c, Restaurant r, Cart cart) => c.Addresses.Select(a =>
{
    var view = JObject.FromObject(a);
    if (r == null) { view["IsValid"] = view["IsValidMinAmount"] = view["IsValidHours"] = true; return view; }
    var area = Db.AreaFor(r, a); var subTotal = cart?.RestaurantID == r.ID ? cart.Items.Sum(i => i.Price * i.Quantity) : 0;
    view["IsValid"] = area != null;
    view["IsValidMinAmount"] = area == null || subTotal >= area.MinAmount;   // an address outside the areas has no minimum: IsValid tells of it
    view["IsValidHours"] = r.Method((int)OrderMethod.Delivery) is { } m && Db.Status(r, m, DateTime.Now) == 1;
    return view;
});
On("GET", "CustomerAddress/List", q =>
{
    var c = q.Auth(); var id = q.NI("restaurantID");
    return Out<BaseResponse<List<CustomerAddressDTO>>>(new { Data = AddressViews(c, id == null ? null : db.RestaurantOf(id.Value).Item2, q.CartIfAny) });
});
string[] addressFields = { null, "street1", "street2", "street3", "postalCode", "stateProvinceID", "stateProvinceName", "cityTownID", "cityTownName", "districtID", "districtName", "directions" };
On("POST", "CustomerAddress/Add", q =>
{
    var c = q.Auth(); var co = db.CompanyOf(c.CompanyID);
    foreach (var f in co.Detail["Country"]?["AddressConfiguration"] ?? new JArray())
        if ((bool)f["IsRequired"] && Blank(q.S(addressFields[(int)f["AddressFieldType"]])))
            throw new ApiError(ErrorCode.AddressValidationFailed, addressFields[(int)f["AddressFieldType"]] + " is required");
    var a = new CustomerAddressDTO
    {
        ID = db.NextID(), AddressType = (AddressType)q.I("addressType"), Street1 = q.S("street1"), Street2 = q.S("street2"), Street3 = q.S("street3"),
        PostalCode = q.S("postalCode"), StateProvinceID = q.NI("stateProvinceID"), CityTownID = q.NI("cityTownID"), DistrictID = q.NI("districtID"),
        StateProvinceName = q.S("stateProvinceName"), CityTownName = q.S("cityTownName"), DistrictName = q.S("districtName"),
        Directions = q.S("directions"), Phone = q.S("phone")
    };
    var state = co.States.Find(s => s.ID == a.StateProvinceID);
    var city = (state?.Cities ?? co.States.SelectMany(s => s.Cities)).FirstOrDefault(x => x.ID == a.CityTownID);
    var district = (city?.Districts ?? co.Districts).FirstOrDefault(x => x.ID == a.DistrictID);
    if (a.StateProvinceID != null && state == null || a.CityTownID != null && city == null || a.DistrictID != null && district == null)
        throw new ApiError(ErrorCode.AddressValidationFailed, "Unknown state, city or district");
    if (Blank(a.StateProvinceName)) a.StateProvinceName = state?.Name;
    if (Blank(a.CityTownName)) a.CityTownName = city?.Name;
    if (Blank(a.DistrictName)) a.DistrictName = district?.Name;
    c.Addresses.Add(a);
    return Ok();
});
On("POST", "CustomerAddress/Delete", q =>
{
    if (q.Auth().Addresses.RemoveAll(a => a.ID == q.I("addressID")) == 0) throw new ApiError(generic, "Unknown address");
    return Ok();
});

// ---- Checkout, orders and payments

List<object> Slots(Restaurant r, Method m, DateTime now)
{
    var days = new List<object>();
    for (var d = 0; m != null && d < 2; d++)
    {
        var date = DateTime.SpecifyKind(now.Date.AddDays(d), DateTimeKind.Unspecified);
        var times = Enumerable.Range(0, 48).Select(i => TimeSpan.FromMinutes(30 * i))
            .Where(t => date + t >= now.AddMinutes(30) && m.IsOpenAt(date + t)).ToList();
        if (times.Count > 0) days.Add(new { Date = date, Times = times });
    }
    return days;
}
object Redirect(Req q, Order o) => new
{
    RedirectUrl = $"{q.Host}/pay/{o.ID}/{o.Code}", SuccessUrl = $"{q.Host}/pay/{o.ID}/{o.Code}/success", FailUrl = $"{q.Host}/pay/{o.ID}/{o.Code}/fail"
};
// An order is accepted a few seconds after it is placed: at checkout, or once paid when it is paid online. Its cart goes then,
// and the points that it used are taken, so that an online order whose payment fails or is cancelled can be checked out
// again with the same points.
decimal PointsUsed(Order o) => o.Totals.UsedPoints > 0 ? o.Totals.UsedPoints / db.CompanyOf(o.CompanyID).PointValue : 0;
void Placed(Order o)
{
    o.AcceptAt = DateTime.UtcNow.AddSeconds(db.AcceptAfterSeconds); db.Carts.Remove(o.CartToken);
    if (db.Customers.Find(c => c.ID == o.CustomerID) is { } c) c.Points += o.EarnedPoints - PointsUsed(o);
}
void Paid(Order o) { o.PaymentStatus = (byte)PaymentStatus.Paid; Placed(o); }

On("GET", "Checkout", q =>
{
    var cart = q.NeedCart(); var c = q.Me; var co = db.CompanyOf(cart.CompanyID); var (_, r) = db.RestaurantOf(cart.RestaurantID);
    var t = db.Price(cart, c, q.NI("paymentMethodID"), q.NI("addressID"), q.B("usePoints"), q.S("tip"), q.NI("deliveryOptionType"));
    var m = r.Method(cart.OrderMethod); var now = DateTime.Now; var delivery = cart.OrderMethod == (byte)OrderMethod.Delivery;
    var slots = Slots(r, m, now);
    return Out<BaseResponse<CheckoutDTO>>(new { Data = new
    {
        CustomerAddresses = delivery && c != null ? AddressViews(c, r, cart) : Enumerable.Empty<JObject>(),
        OrderDate = new { IsAsapHasCapacity = true, IsAsapEnabled = m != null && Db.Status(r, m, now) == 1,
            AsapEta = delivery ? r.DeliveryDuration : r.PrepDuration, IsFutureOrderEnabled = slots.Count > 0, FutureOrderDates = slots },
        FutureOrderDates = slots,
        PaymentMethods = r.PaymentMethods.Select(Db.PayView),
        CreditCards = c?.Cards.Where(k => r.PaymentMethods.Any(p => p.ID == k.PaymentMethodID)) ?? Enumerable.Empty<CustomerCreditCardDTO>(),
        PointEnabled = co.PointEnabled && c != null, co.MinOrderPoint, Points = c?.Points ?? 0,
        Cart = Db.CartView(cart, t),
        DeliveryOptions = delivery ? co.DeliveryOptions : new(),
        co.Tip,
        IsOrderTotalPaidWithPoint = t.Total == 0 && t.UsedPoints > 0
    } });
});
On("POST", "Checkout", q =>
{
    var cart = q.Cart;
    if (cart == null || cart.Items.Count == 0) throw new ApiError(ErrorCode.InvalidCart);
    var co = db.CompanyOf(cart.CompanyID); var (_, r) = db.RestaurantOf(cart.RestaurantID); var now = DateTime.Now;
    var m = (byte)q.I("orderMethod");
    if (m != cart.OrderMethod) throw new ApiError(generic, "The order method differs from the cart's");
    var c = q.Me;
    if (c == null && m != (byte)OrderMethod.TableOrder) throw new ApiError(ErrorCode.InvalidSession);
    var method = r.Method(m) ?? throw new ApiError(ErrorCode.Closed);
    var status = Db.Status(r, method, now);
    if (status is 2 or 5) throw new ApiError(ErrorCode.Closed);
    var when = q.Date("orderDate");
    if (when == null ? status != 1 : when < now || !method.IsOpenAt(when.Value)) throw new ApiError(ErrorCode.OutOfWorkingTime);
    CustomerAddressDTO address = null;
    if (m == (byte)OrderMethod.Delivery)
    {
        address = c.Addresses.Find(a => a.ID == q.NI("addressID")) ?? throw new ApiError(ErrorCode.InvalidDeliveryAddress);
        var area = Db.AreaFor(r, address) ?? throw new ApiError(ErrorCode.InvalidDeliveryAddress);
        if (cart.Items.Sum(i => i.Price * i.Quantity) < area.MinAmount) throw new ApiError(ErrorCode.InvalidDeliveryMinAmount);
    }
    // An order at the restaurant (eat-in, table) may leave its payment to the restaurant: it names no method.
    var pay = r.PaymentMethods.Count == 0 || q.NI("paymentMethodID") == null && m is (byte)OrderMethod.EatIn or (byte)OrderMethod.TableOrder ? null
        : r.PaymentMethods.Find(p => p.ID == q.NI("paymentMethodID")) ?? throw new ApiError(ErrorCode.InvalidDeliveryPayment);
    var byPoints = pay?.PaymentMethodType == (byte)PaymentMethodType.RewardPoints;
    var usePoints = q.B("usePoints") || byPoints;
    if (usePoints && (c == null || !co.PointEnabled || c.Points < co.MinOrderPoint)) throw new ApiError(ErrorCode.InsufficientPoints);
    var t = db.Price(cart, c, pay?.ID, address?.ID, usePoints, q.S("tip"), q.NI("deliveryOptionType"));
    if (byPoints && t.Total > 0) throw new ApiError(ErrorCode.InsufficientPoints);
    var table = m != (byte)OrderMethod.TableOrder ? null
        : r.Tables.Find(x => x.ID == q.NI("tableID")) ?? throw new ApiError(generic, "Choose a table");
    if (m == (byte)OrderMethod.EatIn && (q.NI("numberOfPeople") ?? 0) < 1) throw new ApiError(generic, "Enter the number of people");
    if (m != (byte)OrderMethod.TableOrder && Blank(q.S("phone"))) throw new ApiError(generic, "A phone number is required");
    // updateMobile: the order's phone becomes the customer's mobile, as the profile's update makes it.
    if (q.B("updateMobile") && c != null && !Blank(q.S("phone")))
    {
        if (Digits(q.S("phone")) != Digits(c.Mobile)) c.IsMobileValidated = false;
        c.Mobile = q.S("phone").Trim();
    }

    var o = new Order
    {
        ID = db.NextID(), CompanyID = co.ID, RestaurantID = r.ID, CustomerID = c?.ID, OrderMethod = m, Items = cart.Items, Totals = t,
        Code = Db.NewToken()[..6].ToUpperInvariant(), CartToken = cart.Token, Phone = q.S("phone"), Note = q.S("note"), PaymentMethodID = pay?.ID,
        AddressID = address?.ID, TableID = table?.ID, NumberOfPeople = q.NI("numberOfPeople"), OrderDate = when,
        CreationDate = DateTime.UtcNow, PaymentStatus = (byte)PaymentStatus.Pending,
        EarnedPoints = c != null && co.PointEnabled ? Math.Floor(t.Total * co.PointsPerUnit) : 0
    };
    var online = t.Total > 0 && pay?.PaymentMethodType is (byte)PaymentMethodType.CreditCard or (byte)PaymentMethodType.External;
    if (!online && (byPoints || t.Total == 0)) Paid(o);
    else if (!online) Placed(o);
    db.Orders.Add(o);
    var reply = JObject.FromObject(new
    {
        OrderID = o.ID, OrderMethod = m, IsPaid = !online, Points = o.EarnedPoints, OrderStatusCheck = true,
        RedirectPayment = online && pay.PaymentMethodType == (byte)PaymentMethodType.External ? Redirect(q, o) : null
    });
    reply["Data"] = reply.DeepClone();
    return Out<CheckoutResponse>(reply);
});

Order OrderOf(Req q, int id)
{
    var o = db.Orders.Find(x => x.ID == id) ?? throw new ApiError(ErrorCode.InvalidOrderCode);
    return o.CustomerID == null || o.CustomerID == q.Me?.ID ? o : throw new ApiError(ErrorCode.InvalidOrderCode);
}
On("GET", "Order", q =>
{
    var o = OrderOf(q, db.Orders.Find(x => x.Code.Equals(q.S("code")?.Trim() ?? "", StringComparison.OrdinalIgnoreCase))?.ID ?? 0);
    var t = o.Totals; var paid = o.PaymentStatus == (byte)PaymentStatus.Paid;
    return Out<BaseResponse<OrderDTO>>(new { Data = new
    {
        o.ID, o.OrderMethod, Items = o.Items.Where(i => i.ParentID == null).Select(i => new { i.Name, i.Quantity }),
        t.SubTotal, t.Discount, t.CardSurcharge, t.UsedPoints, t.Tax, t.DeliveryFee, t.Total,
        TotalPaid = paid ? t.Total : 0, TotalBalance = paid ? 0 : t.Total, o.EarnedPoints
    } });
});
On("GET", "Order/Status", q =>
{
    var o = OrderOf(q, q.I("orderID"));
    if (o.CompanyID != q.I("companyID")) throw new ApiError(ErrorCode.InvalidOrderCode);
    return Out<BaseResponse<OrderStatusDTO>>(new { Data = db.OrderStatusView(o) });
});
On("GET", "Order/List", q =>
{
    var c = q.Auth();
    return Out<BaseResponse<List<OrderListDTO>>>(new { Data = db.Orders.Where(o => o.CustomerID == c.ID).OrderByDescending(o => o.CreationDate).Select(o => new
    {
        o.ID, o.RestaurantID, RestaurantName = db.RestaurantOf(o.RestaurantID).Item2.Name, o.OrderMethod, DeliveryType = o.OrderMethod,
        Items = o.Items.Where(i => i.ParentID == null).Select(i => new { i.ID, i.Name, i.Quantity }), o.Totals.Total,
        o.Status, o.CreationDate
    }) });
});
On("POST", "Order/ReOrder", q =>
{
    var c = q.Auth(); var o = OrderOf(q, q.I("orderID"));
    var (co, r) = db.RestaurantOf(o.RestaurantID);
    var cart = NewCart(co, r, (byte)q.I("orderMethod"));
    foreach (var main in o.Items.Where(i => i.ParentID == null))
        try
        {
            AddItems(co, cart, o.Items.Where(i => i == main || i.ParentID == main.ID).Select(i => new AddToCartCartItemDTO
            {
                ParentIndex = i == main ? null : 0, ProductID = i.ProductID, ProductSizeID = i.ProductSizeID, Quantity = i.Quantity, Note = i.Note, Options = i.Options
            }).ToList());
        }
        catch (ApiError) { }   // an item that the menu no longer has, or no longer so, is left out
    if (cart.Items.Count == 0) { db.Carts.Remove(cart.Token); throw new ApiError(ErrorCode.MenuUpdated); }
    return Out<ReOrderResponse>(new { Restaurant = Db.RestaurantView(r), OrderMethod = cart.OrderMethod, DeliveryType = cart.OrderMethod, CartToken = cart.Token });
});

On("POST", "Reservation/Make", q =>
{
    var (_, r) = db.RestaurantOf(q.I("restaurantID"));
    if (!r.IsReservationEnabled) throw new ApiError(generic, "This restaurant takes no reservations");
    var when = q.Date("reservationDate") ?? throw new ApiError(generic, "reservationDate is required");
    var people = q.I("numberOfPeople");
    if (when < DateTime.Now) throw new ApiError(generic, "The date is in the past");
    if (people < 1) throw new ApiError(generic, "Enter the number of people");
    if (Blank(q.S("phone"))) throw new ApiError(generic, "A phone number is required");
    var booked = db.Reservations.Where(x => x.RestaurantID == r.ID && Math.Abs((x.Date - when).TotalMinutes) < 120).Sum(x => x.People);
    if (booked + people > r.ReservationCapacity) throw new ApiError(ErrorCode.RestaurantIsOutOfCapacity);
    db.Reservations.Add((r.ID, when, people, q.S("phone"), q.S("note"), q.Me?.ID));
    return Ok();
});
On("POST", "Feedback/Send", q =>
{
    var (_, r) = db.RestaurantOf(q.I("restaurantID"));
    if (!r.IsFeedbackEnabled) throw new ApiError(generic, "This restaurant takes no feedback");
    var ratings = new[] { "taste", "presantation", "employee", "speed", "price", "cleanliness" };
    if (ratings.Any(k => (q.NI(k) ?? 0) is < 0 or > 5)) throw new ApiError(generic, "Ratings go from 0 to 5");
    if (ratings.All(k => (q.NI(k) ?? 0) == 0) && Blank(q.S("message"))) throw new ApiError(generic, "Write a message");
    var entry = JObject.FromObject(q.P.Where(p => p.Key is not ("sessionToken" or "cartToken")).ToDictionary(p => p.Key, p => p.Value));
    entry["CustomerID"] = q.Me?.ID;
    db.Feedbacks.Add(entry);
    return Ok();
});

// Cards: a valid number (Luhn, 12-19 digits), a future expiry and a 3-4 digit code pay the order, except the data file's
// test numbers: "Declined" fail (40), "Redirect" need the provider's page (45).
Order Payable(Req q)
{
    var o = OrderOf(q, q.I("orderID"));
    if (o.PaymentStatus is not ((byte)PaymentStatus.Pending or (byte)PaymentStatus.Failed)) throw new ApiError(generic, "The order is already paid");
    return o;
}
static bool Luhn(string n) => n.Length is >= 12 and <= 19 &&
    n.Reverse().Select((ch, i) => (ch - '0') * (i % 2 == 1 ? 2 : 1)).Sum(d => d > 9 ? d - 9 : d) % 10 == 0;
static CreditCardType CardType(string n) => n[0] == '4' ? CreditCardType.Visa : n[0] is '2' or '5' ? CreditCardType.MasterCard
    : n[..2] is "34" or "37" ? CreditCardType.AmericanExpress : n[..2] is "36" or "38" ? CreditCardType.DinersClub : n[0] == '6' ? CreditCardType.Discover : CreditCardType.Unknown;
On("POST", "Payment/CreditCard", q =>
{
    var o = Payable(q); var (_, r) = db.RestaurantOf(o.RestaurantID);
    var pay = r.PaymentMethods.Find(p => p.ID == o.PaymentMethodID);
    if (pay?.PaymentMethodType != (byte)PaymentMethodType.CreditCard) throw new ApiError(generic, "The order is not paid by card");
    var number = Digits(q.S("cardNumber")); int month = q.I("expireMonth"), year = q.I("expireYear");
    if (year < 100) year += 2000;
    var valid = Luhn(number) && month is >= 1 and <= 12 && year < 2200 && new DateTime(year, month, 1).AddMonths(1) > DateTime.Now
        && Digits(q.S("csc")).Length is 3 or 4
        && !(pay.Configuration?.IsCreditCardHolderRequired == true && Blank(q.S("cardHolder")))
        && !(pay.Configuration?.IsCreditCardPostalCodeRequired == true && Blank(q.S("postalCode")));
    if (!valid || db.TestCards.Declined.Contains(number)) { o.PaymentStatus = (byte)PaymentStatus.Failed; throw new ApiError(ErrorCode.CreditCardPaymentFailed); }
    if (db.TestCards.Redirect.Contains(number))
        return Out<BaseResponse<OrderPaymentResultDTO>>(new { ErrorCode = ErrorCode.CreditCardPaymentRequiresRedirect, Data = new { OrderID = o.ID, RedirectPayment = Redirect(q, o) } });
    Paid(o);
    if (q.B("saveCard") && q.Me is { } c && pay.Configuration?.IsSaveCreditCardEnabled == true)
        c.Cards.Add(new CustomerCreditCardDTO
        {
            ID = db.NextID(), RestaurantID = r.ID, CustomerID = c.ID, CardHolder = q.S("cardHolder"), Last4 = number[^4..],
            ExpireYear = (short)year, ExpireMonth = (short)month, Token = Db.NewToken(), CreditCardType = CardType(number), PaymentMethodID = pay.ID
        });
    return Out<BaseResponse<OrderPaymentResultDTO>>(new { Data = new { OrderID = o.ID } });
});
On("POST", "Payment/SavedCreditCard", q =>
{
    var o = Payable(q); var c = q.Auth();
    if (!c.Cards.Any(k => k.ID == q.I("creditCardTokenID") && k.PaymentMethodID == o.PaymentMethodID)) throw new ApiError(ErrorCode.CreditCardPaymentFailed);
    Paid(o);
    return Out<BaseResponse<OrderPaymentResultDTO>>(new { Data = new { OrderID = o.ID } });
});
On("GET", "Payment/DeleteSavedCreditCard", q =>
{
    if (q.Auth().Cards.RemoveAll(k => k.ID == q.I("creditCardTokenID")) == 0) throw new ApiError(generic, "Unknown card");
    return Ok();
});
On("GET", "Payment/SavedCreditCards", q => Out<BaseResponse<List<CustomerCreditCardDTO>>>(new
    { Data = q.Me?.Cards.Where(k => k.PaymentMethodID == q.I("paymentMethodID")) ?? Enumerable.Empty<CustomerCreditCardDTO>() }));

// ---- Surveys

On("GET", "Survey", q =>
{
    var c = q.Auth(); var s = db.Surveys.Find(x => x.ID == q.I("surveyID")) ?? throw new ApiError(generic, "Unknown survey");
    if (c.Surveys.Contains(s.ID)) throw new ApiError(ErrorCode.SurveyAlreadyCompleted);
    return Out<BaseResponse<SurveyDTO>>(new { Data = s });
});
On("POST", "Survey/Complete", q =>
{
    var c = q.Auth(); var s = db.Surveys.Find(x => x.ID == q.I("surveyID")) ?? throw new ApiError(generic, "Unknown survey");
    if (c.Surveys.Contains(s.ID)) throw new ApiError(ErrorCode.SurveyAlreadyCompleted);
    var answers = JsonConvert.DeserializeObject<List<SurveyQuestionAnswerDTO>>(q.S("answers") ?? "") ?? new();
    if (answers.Count != s.Questions.Count || s.Questions.Any(x => answers.Count(a => a.QuestionID == x.ID && x.Answers.Any(y => y.ID == a.AnswerID)) != 1))
        throw new ApiError(generic, "Answer every question once");
    c.Surveys.Add(s.ID); c.Points += s.RewardPoints;
    return Out<BaseResponse<SurveyCompletedDTO>>(new { Data = new { EarnedPoints = s.RewardPoints } });
});

// ---- Pages of the payment provider (a redirect payment) and images

app.MapGet("/pay/{id:int}/{code}/{result?}", (HttpContext ctx, int id, string code, string result) =>
{
    var page = $"{ctx.Request.Scheme}://{ctx.Request.Host}/pay/{id}/{code}";
    lock (db)
    {
        var o = db.Orders.Find(x => x.ID == id && x.Code == code);
        if (o == null) return Results.NotFound();
        var done = o.PaymentStatus == (byte)PaymentStatus.Paid;
        if (result == "success") { if (!done) Paid(o); return Results.Content("<html><body>OK</body></html>", "text/html"); }
        if (result == "fail") { if (!done) o.PaymentStatus = (byte)PaymentStatus.Failed; return Results.Content("<html><body>Payment cancelled</body></html>", "text/html"); }
        return Results.Content($"<html><body><h1>Pay order {o.ID}: {o.Totals.Total.ToString("0.00", CultureInfo.InvariantCulture)}</h1>" +
            $"<p><a id=\"pay\" href=\"{page}/success\">Pay</a></p><p><a id=\"cancel\" href=\"{page}/fail\">Cancel</a></p></body></html>", "text/html");
    }
});
// The restaurant's staff: they accept, or reject with a reason, the orders that wait for them (placed, not yet answered),
// e.g. curl -d "reason=Out of dough" http://127.0.0.1:5080/restaurant/1/reject. Unanswered orders are accepted after AcceptAfterSeconds.
app.MapPost("/restaurant/{id:int}/{decision:regex(^(accept|reject)$)}", (int id, string decision, HttpRequest req) =>
{
    lock (db)
    {
        var waiting = db.Orders.Where(o => o.RestaurantID == id && o.AcceptAt != null && o.Status == (byte)OrderStatus.Pending).ToList();
        foreach (var o in waiting)
            if (decision == "accept") o.AcceptAt = DateTime.UtcNow;
            else
            {
                // A rejected order earns no points and gives back the points that it used.
                o.RejectReason = req.HasFormContentType ? req.Form["reason"].ToString() : "";
                if (db.Customers.Find(c => c.ID == o.CustomerID) is { } c)
                    c.Points += PointsUsed(o) - o.EarnedPoints;
                o.EarnedPoints = 0;
            }
        return Results.Text($"{waiting.Count} orders");
    }
});
app.MapGet("/img/{name}", (string name) => Results.Bytes(Convert.FromBase64String(Png), "image/png"));

app.Run();

/// <summary>One call's parameters (query and form, names case-insensitive) and the session and cart they name.</summary>
class Req
{
    public Dictionary<string, string> P = new(StringComparer.OrdinalIgnoreCase);
    public string Host; public Db Db;
    public string S(string k) => P.TryGetValue(k, out var v) ? v : null;
    public int? NI(string k) => string.IsNullOrWhiteSpace(S(k)) ? null : int.Parse(S(k), CultureInfo.InvariantCulture);
    public int I(string k) => NI(k) ?? throw new ApiError(ErrorCode.Generic, k + " is required");
    public bool B(string k) => bool.TryParse(S(k), out var b) && b;
    public decimal D(string k) => decimal.Parse(S(k) ?? throw new ApiError(ErrorCode.Generic, k + " is required"), NumberStyles.Float, CultureInfo.InvariantCulture);
    public DateTime? Date(string k)
    {
        var s = S(k);
        if (string.IsNullOrWhiteSpace(s)) return null;
        return DateTime.TryParseExact(s, new[] { "yyyy-MM-dd HH:mm:ss", "yyyy-MM-ddTHH:mm:ss" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d)
            || DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d) || DateTime.TryParse(s, out d)
            ? d : throw new ApiError(ErrorCode.Generic, k + " is not a date");
    }
    public Customer Me => Db.BySession(S("sessionToken"));
    public Customer Auth() => Me ?? throw new ApiError(ErrorCode.InvalidSession);
    /// <summary>The cart of the cartToken; null without one, error 22 for a token the server doesn't know.</summary>
    public Cart Cart => string.IsNullOrEmpty(S("cartToken")) ? null : CartIfAny ?? throw new ApiError(ErrorCode.InvalidCart);
    public Cart CartIfAny => Db.Carts.GetValueOrDefault(S("cartToken") ?? "");
    public Cart NeedCart() => Cart ?? throw new ApiError(ErrorCode.InvalidCart);
}

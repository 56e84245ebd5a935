// Stands in for the ordering backend that the app calls (001 ShopService, ../../../shared/API.md), which can't be had here.
// This file: the in-memory data, seeded from data.json, and the rules shared by the calls (opening hours, prices, totals).
using System.Globalization;
using Magnet.Mobile.DTO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace OrderingServer;

/// <summary>A business error: the call answers HTTP 200 with this ErrorCode.</summary>
class ApiError(ErrorCode code, string message = null) : Exception(message)
{
    public ushort Code = (ushort)code;
    public string Text = message;
}

class Company
{
    public int ID; public string Name; public List<int> PreviewCodes = new();
    public JObject Detail; public List<PolicyDTO> Policies = new();
    public decimal TaxRate, MinOrderPoint, PointValue, PointsPerUnit; public bool TaxIncluded;
    public CheckoutTipDTO Tip; public List<DeliveryOptionDTO> DeliveryOptions = new();
    public List<State> States = new(); public List<Restaurant> Restaurants = new();
    public List<Category> Categories = new(); public List<Product> Products = new(); public AppRelease App;
    public bool EmailActivation;   // a new account waits for the code e-mailed to it
    public bool PointEnabled => Detail.Value<bool>("PointEnabled");
    public IEnumerable<DistrictDTO> Districts => States.SelectMany(s => s.Cities).SelectMany(c => c.Districts);
}
/// <summary>The app's release in the store: a version sent below MinVersion must update, below Version may.</summary>
class AppRelease
{
    public string Version, MinVersion, Url;
    public UpdateDTO UpdateFor(string sent) => !System.Version.TryParse(sent, out var v) || v >= System.Version.Parse(Version) ? null
        : new UpdateDTO { IsAvailable = true, IsRequired = v < System.Version.Parse(MinVersion), Url = Url };
}
class State { public int ID; public string Name; public List<City> Cities = new(); }
class City { public int ID; public string Name; public List<DistrictDTO> Districts = new(); }

class Restaurant
{
    public int ID; public string Name, Address, Phone, Email, Website; public decimal Latitude, Longtitude; public JObject City;
    public short DeliveryDuration, PrepDuration; public int ReservationCapacity;
    public bool IsOrderingEnabled, IsReservationEnabled, IsFeedbackEnabled;
    public List<Method> OrderMethods = new(); public List<PayMethod> PaymentMethods = new();
    public List<Table> Tables = new(); public List<Area> DeliveryAreas = new();
    public Method Method(int m) => OrderMethods.Find(x => x.OrderMethod == m);
}
class Method
{
    public byte OrderMethod; public bool Closed; public List<string> Hours = new();
    List<WorkingHourDTO> _week;
    /// <summary>Seven days from Sunday; one "HH:mm-HH:mm[,HH:mm-HH:mm]" entry in the data stands for every day.</summary>
    public List<WorkingHourDTO> Week => _week ??= Enumerable.Range(0, 7).Select(d =>
    {
        var ranges = (Hours.Count == 7 ? Hours[d] : Hours[0]).Split(',', StringSplitOptions.RemoveEmptyEntries)
            .Select(r => r.Split('-').Select(t => TimeSpan.FromMinutes(int.Parse(t[..2]) * 60 + int.Parse(t[3..])).Ticks).ToArray()).ToList();
        var h = new WorkingHourDTO { DayOfWeek = (byte)d };
        if (ranges.Count == 0) return h;
        h.OpenHour = ranges[0][0]; h.CloseHour = ranges[^1][1];
        if (ranges.Count > 1) { h.CloseHourMid = ranges[0][1]; h.OpenHourMid = ranges[1][0]; }
        return h;
    }).ToList();
    public bool IsOpenAt(DateTime t)
    {
        var h = Week[(int)t.DayOfWeek]; var tod = t.TimeOfDay.Ticks;
        return h.CloseHourMid.HasValue
            ? (h.OpenHour <= tod && tod < h.CloseHourMid) || (h.OpenHourMid <= tod && tod < h.CloseHour)
            : h.OpenHour <= tod && tod < h.CloseHour;
    }
}
class PayMethod { public int ID; public byte PaymentMethodType; public string Name, Description; public bool IsDefault; public decimal Surcharge; public PaymentMethodConfigurationDTO Configuration; }
class Table { public int ID; public string Name, ExternalID, Code; }
class Area { public string Name; public decimal MinAmount, DeliveryFee; public List<int> DistrictIDs = new(); }

class Category { public int ID; public int? ParentID; public string Name, Description; public CategoryImageDTO Image; }
class Product
{
    public int ID, CategoryID; public string Name, ShortDescription; public decimal Price; public ProductImageDTO Image;
    public List<IngredientInfoDTO> IngredientInfo = new(); public List<Size> Sizes = new(); public List<Option> Options = new();
}
class Size { public int ID; public string Name; public decimal Price; public bool IsDefault; public List<Option> Options = new(); }
class Option { public int ID, OptionID; public string Name; public bool IsMultiSelect; public int MinSelected, MaxSelected; public List<OptionValue> Values = new(); }
class OptionValue { public int ID; public string Name; public decimal Price; public int? ProductID, ProductSizeID; }

class Customer
{
    public int ID, CompanyID; public string FullName, Email, Mobile, Password; public DateTime? BirthDate;
    public bool IsMobileValidated, IsEmailMarketingAllowed, IsSmsMarketingAllowed, IsWaitingForEmail; public decimal Points;
    public List<CustomerAddressDTO> Addresses = new(); public List<CustomerCreditCardDTO> Cards = new(); public List<int> Surveys = new();
    public ProfileDTO Profile => new()
    {
        FullName = FullName, Email = Email, Mobile = Mobile, BirthDate = BirthDate, IsMobileValidated = IsMobileValidated,
        IsEmailMarketingAllowed = IsEmailMarketingAllowed, IsSmsMarketingAllowed = IsSmsMarketingAllowed, Points = Points
    };
}

/// <summary>A cart line; a combo child has ParentID set to its main line and is priced by its own options only.</summary>
class Line
{
    public int ID; public int? ParentID; public int ProductID; public int? ProductSizeID; public int Quantity;
    public string Name, Description, Note; public decimal Price; public List<AddToCartCartItemOptionDTO> Options = new();
}
class Cart
{
    public string Token, Coupon; public int CompanyID, RestaurantID; public byte OrderMethod; public List<Line> Items = new();
    public int Count => Items.Where(i => i.ParentID == null).Sum(i => i.Quantity);
    public int RemoveAll(int id) => Items.RemoveAll(l => l.ID == id || l.ParentID == id);
}
class Totals
{
    public decimal SubTotal, Discount, CardSurcharge, ServiceCharge, UsedPoints, TaxRate, Tax, Tip, DeliveryFee, Total;
    public bool TaxIncluded; public string CouponCode;
}
class Order
{
    public int ID, CompanyID, RestaurantID; public int? CustomerID, PaymentMethodID, AddressID, TableID, NumberOfPeople;
    public byte OrderMethod, PaymentStatus; public string Code, CartToken, Phone, Note; public List<Line> Items = new(); public Totals Totals;
    public DateTime CreationDate; public DateTime? OrderDate, AcceptAt; public decimal EarnedPoints; public string RejectReason;
    public bool Accepted => AcceptAt != null && DateTime.UtcNow >= AcceptAt;
    public byte Status => RejectReason != null ? (byte)OrderStatus.Rejected : Accepted ? (byte)OrderStatus.Accepted : (byte)OrderStatus.Pending;
}
class Coupon { public string Code; public decimal Percent, Amount, MinAmount; }
class TestCards { public List<string> Declined = new(), Redirect = new(); }

class Db
{
    public int AcceptAfterSeconds = 10; public TestCards TestCards = new();
    public List<Company> Companies = new(); public List<Customer> Customers = new(); public List<Order> Orders = new();
    public List<Coupon> Coupons = new(); public List<SurveyDTO> Surveys = new(); public List<PlaceDTO> Places = new();

    // What the server learns while it runs.
    public Dictionary<string, int> Sessions = new();
    public Dictionary<string, Cart> Carts = new();
    public Dictionary<string, string> Codes = new(StringComparer.OrdinalIgnoreCase);   // e-mail or mobile -> code "sent" to it
    public Dictionary<string, (int CompanyID, byte DeviceType, int? CustomerID)> PushTokens = new();
    public List<(int RestaurantID, DateTime Date, int People, string Phone, string Note, int? CustomerID)> Reservations = new();
    public List<JObject> Feedbacks = new();
    int _lastID = 10000;
    public int NextID() => ++_lastID;
    public static string NewToken() => Guid.NewGuid().ToString("N");

    /// <summary>Reads the seed; a company with "Like" copies another one and overrides what it names.</summary>
    public static Db Load(string path)
    {
        var root = JObject.Parse(File.ReadAllText(path));
        var companies = (JArray)root["Companies"];
        foreach (var c in companies.OfType<JObject>().Where(c => c["Like"] != null).ToList())
        {
            var copy = (JObject)companies.Single(x => (int)x["ID"] == (int)c["Like"]).DeepClone();
            copy.Merge(c, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace });
            c.Replace(copy);
        }
        return root.ToObject<Db>();
    }

    public Company CompanyOf(int id) => Companies.Find(c => c.ID == id) ?? throw new ApiError(ErrorCode.Generic, "Unknown company");
    public (Company, Restaurant) RestaurantOf(int id) =>
        Companies.SelectMany(c => c.Restaurants.Select(r => (c, r))).FirstOrDefault(x => x.r.ID == id) is var x && x.r != null
            ? x : throw new ApiError(ErrorCode.Generic, "Unknown restaurant");
    public Customer BySession(string token) =>
        token != null && Sessions.TryGetValue(token, out var id) ? Customers.Find(c => c.ID == id) : null;
    public string Login(Customer c) { var t = NewToken(); Sessions[t] = c.ID; return t; }

    public static decimal R(decimal d) => Math.Round(d, 2, MidpointRounding.AwayFromZero);

    public static byte Status(Restaurant r, Method m, DateTime now) =>
        !r.IsOrderingEnabled ? (byte)5 : m.Closed ? (byte)2 : m.IsOpenAt(now) ? (byte)1 : (byte)3;

    public static Area AreaFor(Restaurant r, CustomerAddressDTO a) =>
        a?.DistrictID == null ? null : r.DeliveryAreas.Find(x => x.DistrictIDs.Contains(a.DistrictID.Value));

    /// <summary>Prices a cart: Total = SubTotal - Discount - UsedPoints + DeliveryFee + CardSurcharge + ServiceCharge + Tip + Tax (when not included).</summary>
    public Totals Price(Cart cart, Customer cu, int? paymentMethodID, int? addressID, bool usePoints, string tip, int? deliveryOptionType)
    {
        var co = CompanyOf(cart.CompanyID); var (_, r) = RestaurantOf(cart.RestaurantID);
        var t = new Totals { SubTotal = cart.Items.Sum(i => i.Price * i.Quantity), TaxRate = co.TaxRate, TaxIncluded = co.TaxIncluded };
        var coupon = Coupons.Find(c => c.Code.Equals(cart.Coupon ?? "", StringComparison.OrdinalIgnoreCase));
        if (coupon != null)
        {
            t.CouponCode = coupon.Code;
            if (t.SubTotal >= coupon.MinAmount) t.Discount = R(Math.Min(t.SubTotal, coupon.Percent > 0 ? t.SubTotal * coupon.Percent / 100 : coupon.Amount));
        }
        if (cart.OrderMethod == (byte)OrderMethod.Delivery)
        {
            t.DeliveryFee = AreaFor(r, cu?.Addresses.Find(a => a.ID == addressID))?.DeliveryFee ?? 0;
            t.DeliveryFee += co.DeliveryOptions.Find(o => (int)o.DeliveryOptionType == deliveryOptionType)?.Price ?? 0;
        }
        t.CardSurcharge = r.PaymentMethods.Find(p => p.ID == paymentMethodID)?.Surcharge ?? 0;
        tip = tip?.Trim() ?? "";
        if (tip.EndsWith('%')) t.Tip = R(t.SubTotal * decimal.Parse(tip[..^1], CultureInfo.InvariantCulture) / 100);
        else if (tip != "") t.Tip = R(decimal.Parse(tip, CultureInfo.InvariantCulture));
        var taxable = t.SubTotal - t.Discount;
        t.Tax = R(co.TaxIncluded ? taxable - taxable / (1 + co.TaxRate / 100) : taxable * co.TaxRate / 100);
        var total = taxable + t.DeliveryFee + t.CardSurcharge + t.ServiceCharge + t.Tip + (co.TaxIncluded ? 0 : t.Tax);
        if (usePoints && cu != null && co.PointEnabled && cu.Points >= co.MinOrderPoint)
            t.UsedPoints = Math.Min(R(cu.Points * co.PointValue), total);
        t.Total = total - t.UsedPoints;
        return t;
    }

    // Views: objects named as the DTO members that the app reads (Program.Out keeps only what the DTO classes hold).

    public static object LineView(Line l, IEnumerable<Line> all) => new
    {
        l.ID, l.ProductID, l.ParentID, l.Name, l.Description, l.Note, l.Price, l.Quantity, SubTotal = l.Price * l.Quantity,
        Total = l.Price * l.Quantity + all.Where(c => c.ParentID == l.ID).Sum(c => c.Price * c.Quantity)
    };
    public static object CartView(Cart c, Totals t) => new
    {
        CartItems = c.Items.Select(l => LineView(l, c.Items)), CartItemCount = c.Count,
        Promotion = t.CouponCode == null ? null : new { ID = 1, Name = t.CouponCode, Description = "Coupon " + t.CouponCode },
        t.CouponCode, t.SubTotal, t.Discount, t.CardSurcharge, t.ServiceCharge, t.UsedPoints, t.Tip, t.DeliveryFee, t.Total,
        Tax = new TaxDTO { Rate = t.TaxRate, IsIncluded = t.TaxIncluded, Tax = t.Tax }
    };
    public static object MethodView(Restaurant r, Method m, DateTime now) => new { m.OrderMethod, Status = Status(r, m, now), WorkingHours = m.Week };
    public static object RestaurantView(Restaurant r)
    {
        var now = DateTime.Now;
        return new
        {
            r.ID, r.Name, r.Address, r.Phone, r.Email, r.Website, r.Latitude, r.Longtitude, r.City, r.DeliveryDuration,
            r.IsOrderingEnabled, r.IsReservationEnabled, r.IsFeedbackEnabled,
            Status = r.OrderMethods.Select(m => Status(r, m, now)).DefaultIfEmpty((byte)2).Min(),
            OrderMethods = r.OrderMethods.Select(m => MethodView(r, m, now)),
            PaymentMethods = r.PaymentMethods.Select(PayView),
            WorkingHours = r.OrderMethods.FirstOrDefault()?.Week ?? new(),
            DeliveryTypes = r.OrderMethods.Select(m => m.OrderMethod),
            Tables = r.Tables.Select(t => new { t.ID, t.Name, t.ExternalID })
        };
    }
    public static object PayView(PayMethod p) => new
    {
        p.ID, p.Name, p.Description, p.IsDefault, PaymentType = p.PaymentMethodType, p.PaymentMethodType, p.Configuration
    };
    public object ProductView(Company co, Product p) => new
    {
        p.ID, p.CategoryID, CategoryName = co.Categories.Find(c => c.ID == p.CategoryID)?.Name, p.Name, p.ShortDescription,
        p.Price, Status = 1, UnitType = 1, p.Image, p.IngredientInfo, p.Sizes, p.Options,
        Images = p.Image == null ? new List<ProductImageDTO>() : new() { p.Image }
    };
    public object OrderStatusView(Order o)
    {
        var (_, r) = RestaurantOf(o.RestaurantID);
        return new
        {
            o.ID, o.OrderMethod, o.Status, OrderState = o.Accepted ? 10 : 1, o.PaymentStatus, o.RejectReason,
            Eta = o.Status == (byte)OrderStatus.Accepted ? (int?)(o.OrderMethod == (byte)OrderMethod.Delivery ? r.DeliveryDuration : r.PrepDuration) : null
        };
    }
}

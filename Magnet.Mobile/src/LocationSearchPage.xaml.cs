/*
 * Lets the user pick a restaurant branch from a map and a distance-sorted list, then opens the
 * page picked by the NavigateScreen value given at construction. Showing the page loads all
 * branches with empty search text. The search button reruns that search with the typed text, while
 * typing three or more characters searches districts, which replace the map and list with a
 * district list when the company delivers by district. Every successful search replaces
 * _restaurants and rebuilds the pins and list through UpdateViewControls. After the first full
 * load, location permission is checked, and a last known position re-sorts the list by distance.
 * Network and location callbacks switch back to the main thread before touching any control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Unity;
using Unity.Injection;
using Unity.Resolution;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LocationSearchPage : ContentPage
    {
        private IWaitingDialog _waitingDialog;
        private IMessageDialog _messageDialog;
        private ShopService _shopService;
        private CompanyService _companyService;
        private IUserService _userService;
        private ISessionService _sessionService;
        private NavigateScreen _navigateScreen;
        /// <summary>
        /// Replaced as a whole by each successful restaurant search, and read when pins and list
        /// rows are built; null until the first search succeeds.
        /// </summary>
        private List<RestaurantDTO> _restaurants;
        private List<DistrictDTO> _districts;
        /// <summary>
        /// Stays null until ShowUserLocation receives a last known location; while null, the map is
        /// centred on the first restaurant instead.
        /// </summary>
        private Position? _lastUserLocation;
        /// <summary>
        /// Only one of these two is used in a push, depending on NavigateScreen: the category for
        /// ProductList, the product for ProductDetail.
        /// </summary>
        private CategoryDTO _category;
        private ProductDTO _product;

        #region Controller Methods

        public LocationSearchPage(IWaitingDialog waitingDialog, IMessageDialog messageDialog, ShopService shopService, CompanyService companyService, IUserService userService, ISessionService sessionService, 
                                    NavigateScreen navigateScreen, CategoryDTO category, ProductDTO product)
        {
            // Must run before InitializeViewControls, which uses the search bar, list views and
            // map that the XAML creates.
            InitializeComponent();
            _waitingDialog = waitingDialog;
            _messageDialog = messageDialog;
            _shopService = shopService;
            _companyService = companyService;
            _userService = userService;
            _sessionService = sessionService;
            _navigateScreen = navigateScreen;
            _category = category;
            _product = product;
            InitializeViewControls();
        }

        /// <summary>
        /// Wires the handlers once per page instance; OnAppearing can run many times, so
        /// subscribing there would add duplicate handlers.
        /// </summary>
        private void InitializeViewControls()
        {
            Title = Lang.Get(LangKey.SELECT_LOCATION);
            LocationSearchBar.Placeholder = Lang.Get(LangKey.SEARCH_HINT);
            LocationSearchBar.TextChanged += LocationSearchBar_TextChanged;
            LocationSearchBar.SearchButtonPressed += LocationSearchBar_SearchButtonPressed;
            LocationSearchBar.Keyboard = Keyboard.Create(KeyboardFlags.CapitalizeWord);
            LocationListView.ItemSelected += LocationListView_ItemSelected;
            DistrictListView.ItemSelected += DistrictListView_ItemSelected;
        }

        /// <summary>
        /// Runs on every keystroke. A null Text makes the lifted comparison false, so it takes the
        /// same path as short text. For example, "Ab" (2 characters) keeps the map and list, while
        /// "Abc" starts a district search, but only when the company's delivery area type is
        /// District.
        /// </summary>
        private void LocationSearchBar_TextChanged(object sender, EventArgs e)
        {
            string searchText = LocationSearchBar.Text;
            if (searchText?.Length >= 3 && _sessionService.Company.DeliveryAreaType == DeliveryAreaType.District)
            {
                _shopService.DistrictSearch(_sessionService.Company.ID, searchText, HandleDistrictSearchCompleted);
            }
            else
            {
                DistrictListView.IsVisible = false;
                LocationMap.IsVisible = true;
                LocationListView.IsVisible = true;
            }
        }

        /// <summary>
        /// The search button always falls back to the map and list view, even if district results
        /// were showing, and searches restaurants by the typed text with no district.
        /// </summary>
        private void LocationSearchBar_SearchButtonPressed(object sender, EventArgs e)
        {
            LocationSearchBar.Unfocus();
            DistrictListView.IsVisible = false;
            LocationMap.IsVisible = true;
            LocationListView.IsVisible = true;
            LoadRestaurants(LocationSearchBar.Text);
        }

        /// <summary>
        /// The null check matters because clearing SelectedItem in OnAppearing fires this event
        /// again with a null item.
        /// </summary>
        private void LocationListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem != null)
            {
                RestaurantDistanceDTO restaurant = (RestaurantDistanceDTO) e.SelectedItem;
                NavigateToRestaurant(restaurant.Restaurant);
            }
        }

        /// <summary>
        /// A picked district restores the map and list, then loads only that district's branches.
        /// The waiting dialog is hidden again in HandleRestaurantDistrictSearchCompleted.
        /// </summary>
        private void DistrictListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem != null)
            {
                LocationSearchBar.Unfocus();
                DistrictListView.IsVisible = false;
                LocationMap.IsVisible = true;
                LocationListView.IsVisible = true;
                DistrictDTO district = (DistrictDTO) e.SelectedItem;
                _waitingDialog.Show(this, Lang.Get(LangKey.LOADING_PROCESS));
                _shopService.RestaurantSearch(_sessionService.Company.ID, null, district.ID, HandleRestaurantDistrictSearchCompleted);
            }
        }

        /// <summary>
        /// On failure, only the dialog is hidden and the previous pins and list stay on screen.
        /// Unlike HandleRestaurantSearchCompleted, this path neither removes branches without
        /// feedback nor asks for location.
        /// </summary>
        private void HandleRestaurantDistrictSearchCompleted(RestResponse<BaseResponse<List<RestaurantDTO>>> response)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                _waitingDialog.Hide();
                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    _restaurants = response.Data.Data;
                    UpdateViewControls();
                }
            });
        }

        private void NavigateToRestaurant(RestaurantDTO restaurant)
        {
            // Read before the switch. In the Order case, LastCartRestaurant is set to this same
            // object, so both counts refer to one list.
            int orderMethodCount = restaurant.OrderMethods.Count;
            switch (_navigateScreen)
            {
                case NavigateScreen.Order:
                    // Choosing a different branch than the one holding the last cart clears
                    // CartToken, so that cart is not reused for this branch. Choosing the same
                    // branch keeps the token.
                    if (_sessionService.LastCartRestaurant != null && _sessionService.LastCartRestaurant.ID != restaurant.ID)
                    {
                        _userService.CartToken = null;
                    }
                    _sessionService.LastCartRestaurant = restaurant;
                    // A branch with exactly one order method skips the method picker when that
                    // method is Delivery or Pickup. With Count == 1, the Any check can only
                    // match OrderMethods[0], so LastOrderMethod is always that single method.
                    if (_sessionService.LastCartRestaurant.OrderMethods.Count == 1 &&
                        (_sessionService.LastCartRestaurant.OrderMethods[0].OrderMethod == OrderMethod.Delivery || _sessionService.LastCartRestaurant.OrderMethods.Any(x => x.OrderMethod == OrderMethod.Pickup)))
                    {
                        _sessionService.LastOrderMethod = _sessionService.LastCartRestaurant.OrderMethods[0].OrderMethod;
                        Navigation.PushAsync(Helpers.ScreenHelper.GetMenuPage());
                    }
                    else
                    {
                        // Examples: no order methods opens the menu without setting
                        // LastOrderMethod; [Delivery, Pickup] opens OrderMethodsPage. A single
                        // method that is neither Delivery nor Pickup also reaches
                        // OrderMethodsPage.
                        if (orderMethodCount == 0)
                        {
                            Navigation.PushAsync(Helpers.ScreenHelper.GetMenuPage());
                        }
                        else
                        {
                            // Each null is wrapped in a typed InjectionParameter so the override
                            // hands the page an explicit null for category and product. The final
                            // true argument animates the push.
                            Navigation.PushAsync(Container.Resolve<OrderMethodsPage>(new ParameterOverride("category", new InjectionParameter<CategoryDTO>(null)), new ParameterOverride("product", new InjectionParameter<ProductDTO>(null))), true);
                        }
                    }
                    break;
                case NavigateScreen.Contact:
                    _sessionService.LastCartRestaurant = restaurant;
                    Navigation.PushAsync(Container.Resolve<ContactPage>());
                    break;
                case NavigateScreen.Reservation:
                    _sessionService.LastCartRestaurant = restaurant;
                    Navigation.PushAsync(Container.Resolve<ReservationPage>());
                    break;
                case NavigateScreen.Feedback:
                    _sessionService.LastCartRestaurant = restaurant;
                    Navigation.PushAsync(Container.Resolve<FeedbackPage>());
                    break;
                // Same branching as the Order case, except there is no cart-token reset and no
                // single-method shortcut. The stored category is handed to OrderMethodsPage.
                case NavigateScreen.ProductList:
                    _sessionService.LastCartRestaurant = restaurant;
                    if (orderMethodCount == 0)
                    {
                        Navigation.PushAsync(Helpers.ScreenHelper.GetMenuPage());
                    }
                    else
                    {
                        Navigation.PushAsync(Container.Resolve<OrderMethodsPage>(new ParameterOverride("category", _category), new ParameterOverride("product", new InjectionParameter<ProductDTO>(null))), true);
                    }
                    break;
                case NavigateScreen.ProductDetail:
                    _sessionService.LastCartRestaurant = restaurant;
                    // With no product stored, the branch is saved but no page is pushed.
                    if (_product != null)
                    {
                        if (orderMethodCount == 0)
                        {
                            Navigation.PushAsync(Helpers.ScreenHelper.GetMenuPage());
                        }
                        else
                        {
                            Navigation.PushAsync(Container.Resolve<OrderMethodsPage>(new ParameterOverride("category", new InjectionParameter<CategoryDTO>(null)), new ParameterOverride("product", _product)), true);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Runs on first display and again on every return to this page, so the branch list is
        /// reloaded each time.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // ListView raises ItemSelected only when the selection changes. Clearing it lets the
            // user tap the same branch again after coming back.
            LocationListView.SelectedItem = null;
            LoadRestaurants(String.Empty);
        }

        #endregion

        #region Class Methods

        /// <summary>
        /// Shows the main layout on the first successful load. The map pins are rebuilt from
        /// _restaurants, and the list is then recomputed around the last user location, or around
        /// the first branch when no location is known yet.
        /// </summary>
        private void UpdateViewControls()
        {
            if (!MainStackLayout.IsVisible)
            {
                MainStackLayout.IsVisible = true;
            }
            // Clearing first drops the pins and their handlers from the previous search, so no
            // branch appears twice.
            LocationMap.Pins.Clear();
            foreach (RestaurantDTO restaurant in _restaurants)
            {
                Position position = new Position((double) restaurant.Latitude, (double) restaurant.Longtitude);
                Pin pin = new Pin
                {
                    Type = PinType.Place,
                    Position = position,
                    Label = restaurant.Name,
                    BindingContext = restaurant,
                };
                // Pin_MarkerClicked reads the branch back from BindingContext, which is set just
                // above.
                pin.MarkerClicked += Pin_MarkerClicked;
                LocationMap.Pins.Add(pin);
            }
            UpdateRestaurantList(_lastUserLocation);
        }

        /// <summary>
        /// Checks the location permission, then shows the user only when it is granted. Restricted
        /// or Unknown triggers a request, and a later grant shows the user as well. Denied, or a
        /// faulted check, leaves the map unchanged.
        /// </summary>
        private void GetUserLocation()
        {
            // ContinueWith callbacks run off the main thread, so each UI step below is posted back
            // through Device.BeginInvokeOnMainThread.
            CrossPermissions.Current.CheckPermissionStatusAsync(Permission.LocationWhenInUse).ContinueWith(x =>
            {
                if (x.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)
                {
                    if (x.Result == PermissionStatus.Granted)
                    {
                        Device.BeginInvokeOnMainThread(() => ShowUserLocation());
                    }
                    else
                    if (x.Result == PermissionStatus.Restricted || x.Result == PermissionStatus.Unknown)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // Granted only when the result dictionary contains LocationWhenInUse
                            // with the Granted value; any other outcome is ignored.
                            CrossPermissions.Current.RequestPermissionsAsync(Permission.LocationWhenInUse).ContinueWith(request =>
                            {
                                if (request.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)
                                {
                                    if (request.Result.ContainsKey(Permission.LocationWhenInUse) && request.Result[Permission.LocationWhenInUse] == PermissionStatus.Granted)
                                    {
                                        Device.BeginInvokeOnMainThread(() => ShowUserLocation());
                                    }
                                }
                            });
                        });
                    }
                }
            });
        }

        /// <summary>
        /// IsShowingUser is turned on before any position arrives. Because
        /// HandleRestaurantSearchCompleted checks it, later loads skip the permission check.
        /// </summary>
        private void ShowUserLocation()
        {
            LocationMap.IsShowingUser = true;
            // The last known location can be null, for example when no cached fix exists. In that
            // case _lastUserLocation stays unset and the list keeps its current centre and order.
            Xamarin.Essentials.Geolocation.GetLastKnownLocationAsync().ContinueWith(location =>
            {
                if (location.Status == System.Threading.Tasks.TaskStatus.RanToCompletion && location.Result != null)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        _lastUserLocation = new Position(location.Result.Latitude, location.Result.Longitude);
                        UpdateRestaurantList(_lastUserLocation);
                    });
                }
            });
        }

        private void Pin_MarkerClicked(object sender, EventArgs e)
        {
            RestaurantDTO restaurant = (RestaurantDTO) ((Pin) sender).BindingContext;
            NavigateToRestaurant(restaurant);
        }

        /// <summary>
        /// The dialog shown here is hidden in HandleRestaurantSearchCompleted. The search uses
        /// _companyService.CompanyID, while district searches use _sessionService.Company.ID. Empty
        /// text is sent when the page appears, and the typed text when the search button is
        /// pressed.
        /// </summary>
        private void LoadRestaurants(string searchText)
        {
            _waitingDialog.Show(this, Lang.Get(LangKey.LOADING_PROCESS));
            _shopService.RestaurantSearch(_companyService.CompanyID, searchText, null, HandleRestaurantSearchCompleted);
        }

        private void HandleRestaurantSearchCompleted(RestResponse<BaseResponse<List<RestaurantDTO>>> response)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                _waitingDialog.Hide();
                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    _restaurants = response.Data.Data;
                    // Removing branches without feedback before UpdateViewControls keeps them off
                    // both the map pins and the list. GetRestaurantDistanceList filters them
                    // again.
                    if (_navigateScreen == NavigateScreen.Feedback)
                    {
                        _restaurants.RemoveAll(x => !x.IsFeedbackEnabled);
                    }
                    UpdateViewControls();
                    // Location is requested only after the first successful load, once branches
                    // exist to sort by distance.
                    if (!LocationMap.IsShowingUser)
                    {
                        GetUserLocation();
                    }
                }
            });
        }

        /// <summary>
        /// No waiting dialog is shown for district searches, so none is hidden here. A failed
        /// response leaves the current view as it is.
        /// </summary>
        private void HandleDistrictSearchCompleted(RestResponse<BaseResponse<List<DistrictDTO>>> response)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {
                    _districts = response.Data.Data;
                    // An empty result restores the map and list and clears the old district items,
                    // so stale districts are not shown.
                    if (_districts.Count > 0)
                    {
                        DistrictListView.IsVisible = true;
                        LocationMap.IsVisible = false;
                        LocationListView.IsVisible = false;
                        DistrictListView.ItemsSource = _districts;
                    }
                    else
                    {
                        DistrictListView.IsVisible = false;
                        LocationMap.IsVisible = true;
                        LocationListView.IsVisible = true;
                        DistrictListView.ItemsSource = null;
                    }
                }
            });
        }

        /// <summary>
        /// Does nothing when no search has succeeded or the result is empty. In those cases the map
        /// and list keep their previous state.
        /// </summary>
        public void UpdateRestaurantList(Position? userLocation)
        {
            if (_restaurants != null)
            {
                if (_restaurants.Count > 0)
                {
                    // Without a user position, the first branch becomes the centre. The list is
                    // then still sorted by distance, measured from that branch, which sorts first
                    // at distance 0.
                    if (!userLocation.HasValue)
                    {
                        userLocation = new Position((double) _restaurants[0].Latitude, (double) _restaurants[0].Longtitude);
                    }
                    // The map view always spans a 15-mile radius around the centre, whatever the
                    // spread of the branches.
                    LocationMap.MoveToRegion(MapSpan.FromCenterAndRadius(userLocation.Value, Distance.FromMiles(15)));
                    LocationListView.ItemsSource = GetRestaurantDistanceList(userLocation);
                }
            }
        }

        /// <summary>
        /// Builds the list rows. On the Reservation and Feedback screens, only branches with the
        /// matching flag are kept; every other screen keeps all branches.
        /// </summary>
        private List<RestaurantDistanceDTO> GetRestaurantDistanceList(Position? userLocation)
        {
            List<RestaurantDistanceDTO> list = new List<RestaurantDistanceDTO>();
            foreach (RestaurantDTO restaurant in _restaurants)
            {
                if (_navigateScreen != NavigateScreen.Reservation || restaurant.IsReservationEnabled)
                {
                    if (_navigateScreen != NavigateScreen.Feedback || restaurant.IsFeedbackEnabled)
                    {
                        RestaurantDistanceDTO restaurantDistance = new RestaurantDistanceDTO();
                        restaurantDistance.Restaurant = restaurant;
                        // Without a position, Distance is left at its default and the rows are
                        // later ordered by name.
                        if (userLocation.HasValue)
                        {
                            restaurantDistance.Distance = MapHelper.Distance(new Coordinate(userLocation.Value.Latitude, userLocation.Value.Longitude), new Coordinate((double) restaurant.Latitude, (double) restaurant.Longtitude), UnitsOfLength.Kilometer);
                        }
                        list.Add(restaurantDistance);
                    }
                }
            }
            // With a position, rows are sorted by ascending distance in kilometres. For example,
            // branches 2.5 km and 0.8 km away are listed as 0.8 first, then 2.5.
            if (!userLocation.HasValue)
            {
                return list.OrderBy(x => x.Restaurant.Name).ToList();
            }
            return list.OrderBy(x => x.Distance).ToList();
        }

        #endregion
    }
}

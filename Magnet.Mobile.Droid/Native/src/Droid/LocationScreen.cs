/*
 * An activity that shows the company's restaurants in a list and as map markers and starts the
 * next screen for the row the user taps. The mode read in OnCreate decides which restaurants are
 * listed and which screen follows. OnCreate builds the list sorted by name; OnResume then sets up
 * the map, connects the Google API client and fetches each restaurant's order methods. The first
 * known position, from OnConnected or OnLocationChanged, and the order-method reply each rebuild
 * the list sorted by distance. Later rebuilds reuse the coordinates stored in _lastUserCoords, and
 * SessionService.Company is read and updated throughout.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime;
using Android.App;
using Android.Content;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;
using Android.Gms.Common.Apis;
using Android.Gms.Common;
using Android.Gms.Location;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Content.PM;

namespace Magnet.Mobile.Droid
{
    [Activity]
    public class LocationScreen : BaseScreen, GoogleApiClient.IConnectionCallbacks, GoogleApiClient.IOnConnectionFailedListener, ILocationListener, IOnMapReadyCallback
    {
        /// <summary>
        /// Mode for this screen, read from the "navigateScreen" int. It chooses the list filter and
        /// the activity started on a row tap.
        /// </summary>
        private NavigateScreen _navigateScreen;
        /// <summary>
        /// Replaced with a new adapter on every list rebuild rather than updated in place.
        /// </summary>
        private LocationAdapter locationAdapter;

        private IUserService _userService;
        private ShopService _shopService;
        private CompanyService _companyService;
        private GoogleApiClient _googleApiClient;
        private EditText _searchEditText;
        private GoogleMap _googleMap;
        private MapFragment _mapFragment;
        private ListView lvLocation;
        /// <summary>
        /// Coordinates last passed to GetRestaurantDistanceList, possibly null. The order-method
        /// reply rebuilds the list from them so the current sort is kept.
        /// </summary>
        private Coordinate _lastUserCoords;
        /// <summary>
        /// Set only to true, so OnLocationChanged rebuilds the list for the first fix only, for as
        /// long as this instance lives.
        /// </summary>
        private bool _isUserLocationUpdated;

        /// <summary>
        /// Sent with RequestPermissions and matched again in OnRequestPermissionsResult.
        /// </summary>
        private const int LocationRequestCode = 0;

        #region Activity Methods
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
              
            _userService = Container.Resolve<IUserService>();
            _shopService = Container.Resolve<ShopService>();
            _companyService = Container.Resolve<CompanyService>();

            // Saved state takes precedence over the intent so the mode survives recreation; a
            // missing key yields 0 cast to the enum.
            if (savedInstanceState != null)
                _navigateScreen = (NavigateScreen)savedInstanceState.GetInt("navigateScreen", 0);
            else
                _navigateScreen = (NavigateScreen)Intent.GetIntExtra("navigateScreen", 0);

            Window.SetBackgroundDrawableResource(this.GetDrawableId("background"));
            SetContentView(Resource.Layout.location_screen);

            // Must follow SetContentView, because the view setup looks up views from that layout.
            this.ViewDidLoad();
        }

        private void SetupMapIfNeeded()
        {
            // The map is requested only while none is held; GetMapAsync answers later through
            // OnMapReady, which stores it.
            if (_googleMap == null)
            {
                _mapFragment = (MapFragment)FragmentManager.FindFragmentById(Resource.Id.LocationMapFragment);
                _mapFragment.GetMapAsync(this);
            }
        }

        public void OnConnected(Bundle bundle)
        {
            // Before API 23, permissions are granted at install. From 23 on, reading the location
            // or requesting updates without the runtime grant would throw, so both are skipped and
            // the list keeps its order. If the grant comes later, it is not retried here.
            if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.M && CheckSelfPermission(Android.Manifest.Permission.AccessFineLocation) != Android.Content.PM.Permission.Granted)
                return;

            // Null when the fused provider has no known position yet; the list then waits for
            // OnLocationChanged.
            var location = LocationServices.FusedLocationApi.GetLastLocation(_googleApiClient);
            if (location != null)
            {
                this.UpdateRestaurantList(new Coordinate(location.Latitude, location.Longitude));
            }

            LocationRequest locationRequest = LocationRequest.Create();
            // Updates come at most every 5 seconds and nominally every 30. Only the first one
            // changes the list.
            locationRequest.SetFastestInterval(5000);
            locationRequest.SetInterval(30000).SetPriority(LocationRequest.PriorityHighAccuracy);
            // Passing this routes updates to OnLocationChanged.
            LocationServices.FusedLocationApi.RequestLocationUpdates(_googleApiClient, locationRequest, this);
        }

        public void OnConnectionFailed(Android.Gms.Common.ConnectionResult result)
        {

        }

        public void OnDisconnected()
        {

        }

        public void OnConnectionSuspended(int cause)
        {

        }

        public void OnLocationChanged(Android.Locations.Location location)
        {
            // The first fix re-sorts the list and recenters the map; later fixes are ignored so
            // the list does not keep reordering under the user.
            if (!_isUserLocationUpdated)
            {
                _isUserLocationUpdated = true;
                this.UpdateRestaurantList(new Coordinate(location.Latitude, location.Longitude));
            }
        }

        public void OnMapReady(GoogleMap googleMap)
        {
            _googleMap = googleMap;
            _googleMap.MapType = GoogleMap.MapTypeNormal;

            // Every restaurant gets a marker, even ones the Reservation or Feedback filter hides
            // from the list.
            foreach (RestaurantDTO restaurant in SessionService.Company.Restaurants)
            {
                var marker = new MarkerOptions().SetPosition(new LatLng((double)restaurant.Latitude, (double)restaurant.Longtitude)).SetTitle(restaurant.Name);
                _googleMap.AddMarker(marker);
            }

            // Centers on the first restaurant at zoom 10, which requires the company to have at
            // least one restaurant.
            _googleMap.AnimateCamera(CameraUpdateFactory.NewLatLngZoom(new LatLng((double)SessionService.Company.Restaurants[0].Latitude, (double)SessionService.Company.Restaurants[0].Longtitude), 10));
            _googleMap.UiSettings.ZoomGesturesEnabled = true;

            // The my-location layer needs the runtime grant from API 23 on. Without it, both
            // coarse and fine access are requested and the layer is enabled in
            // OnRequestPermissionsResult.
            if (Android.OS.Build.VERSION.SdkInt < Android.OS.BuildVersionCodes.M || CheckSelfPermission(Android.Manifest.Permission.AccessFineLocation) == Android.Content.PM.Permission.Granted)
            {
                _googleMap.MyLocationEnabled = true;
            }
            else
            {
                RequestPermissions(
                            new[] {
                                Android.Manifest.Permission.AccessCoarseLocation,
                                Android.Manifest.Permission.AccessFineLocation,
                            },
                            LocationRequestCode);
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Permission[] grantResults)
        {
            // Only the first result is checked, which belongs to AccessCoarseLocation, the first
            // entry in the requested array.
            if (requestCode == LocationRequestCode && grantResults.Length > 0 && grantResults[0] == Permission.Granted)
                _googleMap.MyLocationEnabled = true;
        }

        /// <summary>
        /// A new client is built on every resume. OnPause disconnects it, so each connect is
        /// matched with a disconnect.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            // Obtain the MapFragment and get notified when the map is ready to be used.

            SetupMapIfNeeded();

            // We set the API and the two callbacks we have implemented for the 'ConnectionCallbacks' and 'OnConnectionFailedListener'
            _googleApiClient = new GoogleApiClient.Builder(this)
                .AddApi(LocationServices.API)
                .AddConnectionCallbacks(this)
                .AddOnConnectionFailedListener(this)
                .Build();

            // We connect the GooleApiClient
            _googleApiClient.Connect();

            // Order methods are fetched on every resume; the reply updates the session restaurants
            // and rebuilds the list.
            UpdateRestaurantOrderMethods();
        }

        protected override void OnPause()
        {
            base.OnPause();
            if (_googleApiClient != null && _googleApiClient.IsConnected)
            {
                _googleApiClient.Disconnect();
            }
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // Read back in OnCreate when the activity is recreated.
            outState.PutInt("navigateScreen", (int)_navigateScreen);
        }
        #endregion

        #region View Methods

        public void ViewDidLoad()
        {
            this.Title = Lang.Get(LangKey.SELECT_LOCATION);

            this.InitializeViewControls();
        }

        void InitializeViewControls()
        {
            _searchEditText = FindViewById<EditText>(Resource.Id.LocationScreenSearchEditText);
            _searchEditText.CompoundDrawablePadding = DimensionHelper.DpToPixel(10);
            _searchEditText.Hint = Lang.Get(LangKey.SEARCH_HINT);
            _searchEditText.EditorAction += (sender, e) =>
            {
                // A search starts only from the keyboard's search action with at least 3
                // characters. The mode is forwarded so the search screen can act the same way.
                if (e.ActionId == ImeAction.Search && _searchEditText.Text.Length >= 3)
                {
                    var intent = new Intent(this, typeof(LocationSearchScreen));
                    intent.PutExtra("searchText", _searchEditText.Text);
                    intent.PutExtra("navigateScreen", (int)_navigateScreen);
                    StartActivity(intent);
                }
            };

            this.lvLocation = FindViewById<ListView>(Resource.Id.LocationScreenLocationListView);

            // Null coordinates give a name-sorted list with no distances and also reset
            // _lastUserCoords to null.
            locationAdapter = new LocationAdapter(this, GetRestaurantDistanceList(null));
            locationAdapter.TableRowSelected += HandleTableRowSelected;
            // The lambda reads the field at click time, so clicks reach whichever adapter
            // UpdateRestaurantList installed last.
            lvLocation.ItemClick += (sender, e) => locationAdapter.RowButtonClick(e.Position);
            lvLocation.Adapter = locationAdapter;
        }
        #endregion
        #region RestAPI Methods
        void UpdateRestaurantOrderMethods()
        {
            _shopService.GetRestaurantOrderMethods(_companyService.CompanyID, HandleGetRestaurantOrderMethodsCompleted);
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Filters restaurants by mode: Reservation keeps only reservation-enabled ones and
        /// Feedback only feedback-enabled ones. It then sorts by kilometers from userCoords, or by
        /// name when userCoords is null. For example, branches 5 km and 2 km away come out as the 2
        /// km one first.
        /// </summary>
        private List<RestaurantDistanceDTO> GetRestaurantDistanceList(Coordinate userCoords)
        {
            // Stored even when null, so a later order-method reply reproduces the same kind of
            // sort.
            _lastUserCoords = userCoords;
            var restaurantDistanceList = new List<RestaurantDistanceDTO>();
            foreach (RestaurantDTO restaurant in SessionService.Company.Restaurants)
            {
                if (_navigateScreen == NavigateScreen.Reservation && !restaurant.IsReservationEnabled)
                    continue;

                if (_navigateScreen == NavigateScreen.Feedback && !restaurant.IsFeedbackEnabled)
                    continue;

                RestaurantDistanceDTO item = new RestaurantDistanceDTO();
                item.Restaurant = restaurant;

                if (userCoords != null)
                {
                    // Distance stays unset when there are no coordinates, which is why the name
                    // sort is used in that case.
                    item.Distance = MapHelper.Distance(new Coordinate(userCoords.Latitude, userCoords.Longitude), new Coordinate((double)restaurant.Latitude, (double)restaurant.Longtitude), UnitsOfLength.Kilometer);
                }

                restaurantDistanceList.Add(item);
            }

            // if userCoords is null, the distance was not calculated so we 
            // return a list sorted by restaurant name
            if (userCoords == null)
                return restaurantDistanceList.OrderBy(x => x.Restaurant.Name).ToList();

            return restaurantDistanceList.OrderBy(x => x.Distance).ToList();
        }

        /// <summary>
        /// The reply may arrive off the UI thread, so the adapter swap is posted to it. Nothing
        /// changes unless the call completed, ErrorCode is 0 and the list is non-empty. Each entry
        /// overwrites OrderMethods on the restaurant with the same ID, and restaurants without an
        /// entry keep their old methods.
        /// </summary>
        private void HandleGetRestaurantOrderMethodsCompleted(RestResponse<BaseResponse<List<RestaurantOrderMethodDTO>>> response)
        {
            RunOnUiThread(() =>
            {
                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0 && response.Data.Data.Count > 0)
                {
                    CompanyDTO company = SessionService.Company;
                    foreach (RestaurantOrderMethodDTO restaurantOrderMethodDTO in response.Data.Data)
                    {
                        foreach (RestaurantDTO restaurant in company.Restaurants)
                        {
                            if (restaurant.ID == restaurantOrderMethodDTO.RestaurantID)
                                restaurant.OrderMethods = restaurantOrderMethodDTO.OrderMethods;
                        }
                    }

                    SessionService.Company = company;
                    // When _lastUserCoords is still null, UpdateRestaurantList uses the first
                    // restaurant's position, so the list becomes sorted by distance from that
                    // branch.
                    UpdateRestaurantList(_lastUserCoords);
                }
            });
        }

        /// <summary>
        /// Rebuilds the list for userCoords and recenters the map there at zoom 10. Called with a
        /// location fix or with the stored coordinates after order methods arrive.
        /// </summary>
        public void UpdateRestaurantList(Coordinate userCoords)
        {
            if (userCoords == null)
            {
                // Falls back to the first restaurant, which also requires at least one restaurant.
                userCoords = new Coordinate((double)SessionService.Company.Restaurants[0].Latitude, (double)SessionService.Company.Restaurants[0].Longtitude);
            }
            if (_googleMap != null)
            {
                // The map may not be ready yet; the camera is then left to OnMapReady, which
                // centers on the first restaurant.
                _googleMap.AnimateCamera(CameraUpdateFactory.NewLatLngZoom(new LatLng(userCoords.Latitude, userCoords.Longitude), 10));
            }

            locationAdapter = new LocationAdapter(this, GetRestaurantDistanceList(userCoords));
            // The handler is attached again because the adapter is a new instance.
            locationAdapter.TableRowSelected += HandleTableRowSelected;
            lvLocation.Adapter = locationAdapter;
        }
        #endregion

        #region UIBarButtonItem Selectors

        /// <summary>
        /// data is the row's RestaurantDistanceDTO. Each mode stores the chosen restaurant in
        /// SessionService.LastCartRestaurant before starting its screen; any other mode does
        /// nothing.
        /// </summary>
        void HandleTableRowSelected(object sender, int rowIndex, object data)
        {
            RestaurantDistanceDTO item = (RestaurantDistanceDTO)data;

            switch (_navigateScreen)
            {
                case NavigateScreen.Order:
                    // Picking a different branch drops the cart token, because a cart belongs to a
                    // single restaurant, and the cart icons count none.
                    if (SessionService.LastCartRestaurant != null && SessionService.LastCartRestaurant.ID != item.Restaurant.ID)
                    {
                        _userService.CartToken = null;
                        Container.Resolve<CartService>().UpdateCartText(null);
                    }

                    SessionService.LastCartRestaurant = item.Restaurant;
                    // A restaurant whose only method is Delivery or Pickup skips the choice: that
                    // method is stored and the category screen opens directly.
                    if (SessionService.LastCartRestaurant.OrderMethods.Count == 1 && (SessionService.LastCartRestaurant.OrderMethods[0].OrderMethod == OrderMethod.Delivery || SessionService.LastCartRestaurant.OrderMethods[0].OrderMethod == OrderMethod.Pickup))
                    {
                        SessionService.LastOrderMethod = SessionService.LastCartRestaurant.OrderMethods[0].OrderMethod;

                        var intent = new Intent(this, typeof(CategoryScreen));
                        StartActivity(intent);
                    }
                    else
                    {
                        // Zero methods, several methods, or a single method other than Delivery or
                        // Pickup all lead to the order method screen.
                        var intent = new Intent(this, typeof(OrderMethodScreen));
                        StartActivity(intent);
                    }
                    break;
                case NavigateScreen.Contact:
                    SessionService.LastCartRestaurant = item.Restaurant;

                    var contactIntent = new Intent(this, typeof(ContactScreen));
                    StartActivity(contactIntent);
                    break;
                case NavigateScreen.Reservation:
                    SessionService.LastCartRestaurant = item.Restaurant;

                    var reservationIntent = new Intent(this, typeof(ReservationScreen));
                    StartActivity(reservationIntent);
                    break;
                case NavigateScreen.Feedback:
                    SessionService.LastCartRestaurant = item.Restaurant;

                    var feedbackIntent = new Intent(this, typeof(FeedbackScreen));
                    StartActivity(feedbackIntent);
                    break;
            }
        }
        #endregion
    }
}

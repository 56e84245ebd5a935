using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PinAddressPage : ContentPage
    {
        private IMessageDialog _messageDialog;
        private IWaitingDialog _waitingDialog;
        private ShopService _shopService;
        private CompanyService _companyService;
        private IUserService _userService;
        private ISessionService _sessionService;
        private PlaceDTO _place;
        private bool _isLoadingAddress;
        private bool _isAddressSearchPending;
        private string _address;
        private decimal _latitude;
        private decimal _longitude;

        public PinAddressPage(IWaitingDialog waitingDialog,
            IMessageDialog messageDialog,
            ShopService shopService,
            CompanyService companyService,
            IUserService userService,
            ISessionService sessionService,
            PlaceDTO place)
        {
            InitializeComponent();

            _waitingDialog = waitingDialog;
            _messageDialog = messageDialog;
            _shopService = shopService;
            _companyService = companyService;
            _userService = userService;
            _sessionService = sessionService;
            _place = place;
            _latitude = place.Geometry.Location.Lat;
            _longitude = place.Geometry.Location.Lng;

            InitializeViewControls();
        }

        private void InitializeViewControls()
        {
            Title = Lang.Get(LangKey.PIN_YOUR_ADDRESS);
            NextButton.Text = Lang.Get(LangKey.NEXT);

            // Now center the map so it is centered on the selected place, not the users position
            var centralPosition = new Xamarin.Forms.GoogleMaps.Position((double)_latitude, (double)_longitude);
            double zoom = 16; // Zoom Level
            // The span for zoom 16 is 360 / 2^16 = 360 / 65536, about 0.0055 degrees, used for
            // both the latitude and longitude extent of the region.
            var degreesSpan = 360/Math.Pow(2, zoom);
            AddressMap.MoveToRegion(new MapSpan(centralPosition, degreesSpan, degreesSpan), true);

            // Each time the camera stops, its target becomes the coordinates to resolve, and a
            // lookup is requested for them.
            AddressMap.CameraIdled += (object sender, CameraIdledEventArgs args) =>
            {
                _latitude = Convert.ToDecimal(args.Position.Target.Latitude);
                _longitude = Convert.ToDecimal(args.Position.Target.Longitude);
                SearchAddress();
            };

            // The address handed on is the one from the latest successful lookup. It is null if no
            // lookup has succeeded yet, because failures leave it unchanged.
            NextButton.Clicked += (s, e) => this.Navigation.PushAsync(Container.Resolve<AddAddressFromMapPage>(
                new Unity.Resolution.ParameterOverride("address", _address)), true);

            // Resolves the address for the initial coordinates taken from the place, before the
            // user moves the map.
            SearchAddress();
        }

        private void SearchAddress()
        {
            // Only one lookup runs at a time; a camera stop during a lookup is remembered and
            // looked up once the running lookup completes.
            if (_isLoadingAddress)
            {
                _isAddressSearchPending = true;
            }
            else
            {
                _isLoadingAddress = true;

                // Disabled so Next cannot navigate while the shown address may not match the
                // current pin position.
                NextButton.IsEnabled = false;

                _shopService.GetPlaceAddress(_latitude, _longitude, HandleGetPlaceAddressCompleted);
            }
        }

        private void HandleGetPlaceAddressCompleted(RestResponse<BaseResponse<string>> response)
        {
            // Label and button updates must run on the main thread, so the handler marshals its
            // work there.
            Device.InvokeOnMainThreadAsync(() => {

                _isLoadingAddress = false;

                // Re-enabled on failure too, so Next then passes the previously resolved address.
                NextButton.IsEnabled = true;

                // Only a completed response with data and error code zero updates the address. Any
                // other outcome keeps the old label text.
                if (response.ResponseStatus == RestResponseStatus.Completed && response.Data != null && response.Data.ErrorCode == 0)
                {

                    _address = response.Data.Data;

                    AddressInformationLabel.Text = _address;
                }

                // Several camera stops during one lookup collapse into a single follow-up request,
                // which uses the coordinates stored by the last stop.
                if (_isAddressSearchPending)
                {
                    _isAddressSearchPending = false;
                    SearchAddress();
                }

            });
        }
    }
}

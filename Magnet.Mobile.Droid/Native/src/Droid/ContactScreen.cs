/*
 * Shows the contact details of SessionService.LastCartRestaurant: address, phone, website and
 * email texts, a map marker, and call and directions buttons. The map arrives asynchronously.
 * OnResume calls SetupMapIfNeeded, which requests the map while none is stored. OnMapReady then
 * stores it, adds the marker, zooms to it, and either enables the user's location or asks for
 * permission. OnRequestPermissionsResult enables the location once the grant comes back. Tapping
 * the website or email hands off to other apps, and the call and directions buttons first ask for
 * confirmation through IMessageDialog.
 */
using System;

using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.Gms.Common;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;

using TinyMessenger;

using Magnet.Mobile;
using Magnet.Mobile.DTO;
using Magnet.Mobile.Services;
using Magnet.Mobile.Shared;


namespace Magnet.Mobile.Droid
{
    [Activity]
    public class ContactScreen : BaseScreen, IOnMapReadyCallback
    {
        private IMessageDialog _messageDialog;

        private GoogleMap _googleMap;
        private MapFragment _mapFragment;
        /// <summary>
        /// Marks the location permission request, so that OnRequestPermissionsResult can tell it
        /// apart from other requests.
        /// </summary>
        private const int LocationRequestCode = 0;

        #region UI Controls
        private TextView _addressTextView;
        private TextView _phoneTextView;
        private TextView _websiteTextView;
        private TextView _emailTextView;
        private Button _callButton;
        private Button _directionsButton;
        #endregion

        #region Create/Destroy Method
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _messageDialog = Container.Resolve<IMessageDialog>();

            Window.SetBackgroundDrawableResource(this.GetDrawableId("background"));

            SetContentView(Resource.Layout.contact_screen);

            ViewDidLoad();
        }
        #endregion

        #region Map
        /// <summary>
        /// Called by the map fragment after GetMapAsync. The coordinates are cast to double for
        /// LatLng, and the camera animates to the restaurant at zoom level 10.
        /// </summary>
        public void OnMapReady(GoogleMap googleMap)
        {
            _googleMap = googleMap;
            _googleMap.MapType = GoogleMap.MapTypeNormal;

            MarkerOptions marker = new MarkerOptions()
                    .SetPosition(new LatLng((double)SessionService.LastCartRestaurant.Latitude, (double)SessionService.LastCartRestaurant.Longtitude))
                    .SetTitle(SessionService.LastCartRestaurant.Name);
            _googleMap.AddMarker(marker);

            // Runtime permissions exist from Android M onward. Below M the permission is granted
            // at install time, so the check is skipped.
            if (Build.VERSION.SdkInt < BuildVersionCodes.M || CheckSelfPermission(Manifest.Permission.AccessFineLocation) == Permission.Granted)
            {
                _googleMap.MyLocationEnabled = true;
            }
            else
            {
                // Asks for both location permissions. The answer arrives later in
                // OnRequestPermissionsResult under LocationRequestCode.
                RequestPermissions(new [] {Manifest.Permission.AccessCoarseLocation, Manifest.Permission.AccessFineLocation}, LocationRequestCode);
            }

            _googleMap.UiSettings.ZoomGesturesEnabled = true;
            _googleMap.AnimateCamera(CameraUpdateFactory.NewLatLngZoom(new LatLng((double)SessionService.LastCartRestaurant.Latitude, (double)SessionService.LastCartRestaurant.Longtitude), 10));
        }

        /// <summary>
        /// grantResults follows the order of the requested array, so index 0 is the coarse location
        /// entry. An empty array, as when the request is interrupted, enables nothing.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            if (requestCode == LocationRequestCode)
            {
                if (grantResults != null && grantResults.Length > 0 && grantResults[0] == Permission.Granted)
                {
                    _googleMap.MyLocationEnabled = true;
                }
            }
        }

        /// <summary>
        /// Once OnMapReady has stored the map, this does nothing. Until then, every resume calls
        /// GetMapAsync again. The fragment is found by id name and cast to MapFragment.
        /// </summary>
        private void SetupMapIfNeeded()
        {
            if (_googleMap == null)
            {
                _mapFragment = (MapFragment)FragmentManager.FindFragmentById(this.GetId("ContactMapFragment"));
                _mapFragment.GetMapAsync(this);
            }
        }
        #endregion

        #region Life Cycle
        /// <summary>
        /// Runs on each resume, so a map that is not ready yet is requested again.
        /// </summary>
        protected override void OnResume()
        {
            // set up the map
            this.SetupMapIfNeeded();

            base.OnResume();
        }

        public void ViewDidLoad()
        {
            this.Title = Lang.Get(LangKey.CONTACT_US);

            InitializeViewControls();
        }
        #endregion

        #region UI Micro Logic
        /// <summary>
        /// The texts are copied from the restaurant once, at creation, and are not refreshed
        /// afterward.
        /// </summary>
        private void InitializeViewControls()
        {
            _addressTextView = FindViewById<TextView>(Resource.Id.ContactAddressTextView);
            _addressTextView.Text = SessionService.LastCartRestaurant.Address;
            _phoneTextView = FindViewById<TextView>(Resource.Id.ContactPhoneTextView);
            _phoneTextView.Text = SessionService.LastCartRestaurant.Phone;
            _websiteTextView = FindViewById<TextView>(Resource.Id.ContactWebsiteTextView);
            _websiteTextView.Text = SessionService.LastCartRestaurant.Website;
            // The website text is parsed as a URI and opened with ActionView by whatever app
            // handles it.
            _websiteTextView.Click += (sender, e) =>
            {
                var url = Android.Net.Uri.Parse(SessionService.LastCartRestaurant.Website);
                var intent = new Intent(Intent.ActionView);
                intent.SetData(url);
                StartActivity(intent);
            };
            _emailTextView = FindViewById<TextView>(Resource.Id.ContactEmailTextView);
            _emailTextView.Text = SessionService.LastCartRestaurant.Email;
            _emailTextView.Click += (sender, e) =>
            {
                // Builds a mailto URI with text/plain type, and also puts the address in
                // ExtraEmail. The chooser lets the user pick a mail app under a localized title.
                Intent emailIntent = new Intent(Intent.ActionSend, Android.Net.Uri.FromParts("mailto", SessionService.LastCartRestaurant.Email, null));
                emailIntent.SetType("text/plain");
                emailIntent.PutExtra(Intent.ExtraEmail, new string[] { SessionService.LastCartRestaurant.Email });
                var chooserIntent = Intent.CreateChooser(emailIntent, Lang.Get(LangKey.SEND_EMAIL));
                StartActivity(chooserIntent);
            };
            _callButton = FindViewById<Button>(Resource.Id.ContactCallButton);
            _callButton.Text = Lang.Get(LangKey.CALL_PHONE_ACTION);
            _callButton.Click += (sender, e) =>
            {
                // The action runs only when the user answers yes. Null is passed for the no
                // answer.
                _messageDialog.Confirm(this,
                                       Lang.Get(LangKey.CONFIRMATION),
                                       string.Format(Lang.Get(LangKey.CALL_PHONE_FORMAT), SessionService.LastCartRestaurant.Phone),
                                       Lang.Get(LangKey.YES),
                                       Lang.Get(LangKey.NO), () =>
                    {
                        var url = Android.Net.Uri.Parse(string.Format("tel:{0}", SessionService.LastCartRestaurant.Phone));
                        // ActionCall places the call directly and needs the CallPhone permission.
                        // From M onward without that grant, ActionDial opens the dialer with the
                        // number filled in. Example: phone 5551234 gives tel:5551234.
                        var intent = new Intent(Build.VERSION.SdkInt < BuildVersionCodes.M || CheckSelfPermission(Manifest.Permission.CallPhone) == Permission.Granted ? Intent.ActionCall : Intent.ActionDial);
                        intent.SetData(url);
                        StartActivity(intent);
                    }, null);
            };
            _directionsButton = FindViewById<Button>(Resource.Id.ContactDirectionsButton);
            _directionsButton.Text = Lang.Get(LangKey.GET_DIRECTION_ACTION);
            _directionsButton.Click += (sender, e) =>
            {
                _messageDialog.Confirm(this,
                                       Lang.Get(LangKey.CONFIRMATION),
                                       Lang.Get(LangKey.OPEN_MAPS_CONFIRM),
                                       Lang.Get(LangKey.YES),
                                       Lang.Get(LangKey.NO), () =>
                    {
                        // InvariantCulture forces a dot as decimal separator, so 41.5 becomes
                        // "41.5" and not "41,5" in comma locales. The query places a pin at those
                        // coordinates with zoom 12.
                        var url = Android.Net.Uri.Parse(string.Format("http://maps.google.com/maps?q={0},{1}&z=12",
                                                            Convert.ToString(SessionService.LastCartRestaurant.Latitude, System.Globalization.CultureInfo.InvariantCulture),
                                                            Convert.ToString(SessionService.LastCartRestaurant.Longtitude, System.Globalization.CultureInfo.InvariantCulture)));
                        var intent = new Intent(Intent.ActionView);
                        intent.SetData(url);
                        StartActivity(intent);
                    }, null);
            };
        }
        #endregion
    }
}

// Stand-in for Google Play services' maps (Android.Gms.Maps, Android.Gms.Maps.Model): a map fragment shows a map view
// whose map keeps its markers and its camera (where it looks and how near); nothing is drawn, the device prints them.
using System.Collections.Generic;
using System.Globalization;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Gms.Maps.Model;

namespace Android.Gms.Maps
{
    public interface IOnMapReadyCallback
    {
        void OnMapReady(GoogleMap googleMap);
    }

    public class MapFragment : Fragment
    {
        MapView _view;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) =>
            _view = new MapView(container.Context);

        /// <summary>The map comes to the callback on the main thread once it is ready.</summary>
        public void GetMapAsync(IOnMapReadyCallback callback) => ActivityThread.Post(() => callback.OnMapReady(_view.Map));
    }

    /// <summary>Shows a map: its camera and its markers, which the device reads.</summary>
    public class MapView : FrameLayout
    {
        public MapView(Android.Content.Context context) : base(context) { }

        internal GoogleMap Map { get; } = new GoogleMap();

        public IEnumerable<Marker> Markers => Map.Markers;

        public override string ToString() => Map.Camera == null ? null
            : string.Format(CultureInfo.InvariantCulture, "{0},{1} zoom {2}", Map.Camera.Target.Latitude, Map.Camera.Target.Longitude, Map.Camera.Zoom);
    }

    public sealed class GoogleMap : Java.Lang.Object
    {
        public const int MapTypeNormal = 1;

        internal GoogleMap() { }

        internal List<Marker> Markers { get; } = new List<Marker>();
        internal CameraUpdate Camera { get; private set; }

        public int MapType { get; set; }
        /// <summary>
        /// This is only stored: unlike Play services, turning it on without the location permission
        /// throws no SecurityException, and no location dot appears.
        /// </summary>
        public bool MyLocationEnabled { get; set; }
        public UiSettings UiSettings { get; } = new UiSettings();

        public Marker AddMarker(MarkerOptions options)
        {
            var marker = new Marker(options.Position, options.Title);
            Markers.Add(marker);
            return marker;
        }

        /// <summary>
        /// The camera moves at once, with no animation and no callback.
        /// </summary>
        public void AnimateCamera(CameraUpdate update) => Camera = update;
    }

    public sealed class UiSettings : Java.Lang.Object
    {
        public bool ZoomGesturesEnabled { get; set; }
    }

    public sealed class CameraUpdate : Java.Lang.Object
    {
        internal CameraUpdate(LatLng target, float zoom) { Target = target; Zoom = zoom; }

        internal LatLng Target { get; }
        internal float Zoom { get; }
    }

    public static class CameraUpdateFactory
    {
        public static CameraUpdate NewLatLngZoom(LatLng latLng, float zoom) => new CameraUpdate(latLng, zoom);
    }
}

namespace Android.Gms.Maps.Model
{
    public sealed class LatLng : Java.Lang.Object
    {
        public LatLng(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    public sealed class MarkerOptions : Java.Lang.Object
    {
        public LatLng Position { get; private set; }
        public string Title { get; private set; }

        public MarkerOptions SetPosition(LatLng latlng)
        {
            Position = latlng;
            return this;
        }

        public MarkerOptions SetTitle(string title)
        {
            Title = title;
            return this;
        }
    }

    public sealed class Marker : Java.Lang.Object
    {
        internal Marker(LatLng position, string title) { Position = position; Title = title; }

        public LatLng Position { get; }
        public string Title { get; }
    }
}

// Stand-in for Google Play services' fused location provider and the API client it connects through
// (Android.Gms.Location, Android.Gms.Common, Android.Gms.Common.Apis). The phone stands where its setting
// DEVICE_LOCATION says ("lat,lon", default Times Square) and does not move; reading it needs the location permission
// (setting DEVICE_PERMISSIONS, as Context.CheckSelfPermission answers). Callbacks come on the main thread.
using System;
using System.Globalization;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Common.Apis;
using Android.OS;

namespace Android.Gms.Common
{
    public class ConnectionResult : Java.Lang.Object { }
}

namespace Android.Gms.Common.Apis
{
    public sealed class Api : Java.Lang.Object { }

    public sealed class GoogleApiClient : Java.Lang.Object
    {
        readonly IConnectionCallbacks _callbacks;

        GoogleApiClient(Context context, IConnectionCallbacks callbacks) { Context = context; _callbacks = callbacks; }

        internal Context Context { get; }
        public bool IsConnected { get; private set; }

        public void Connect() => ActivityThread.Post(() =>
        {
            IsConnected = true;
            _callbacks?.OnConnected(null);
        });

        public void Disconnect() => IsConnected = false;

        public interface IConnectionCallbacks
        {
            void OnConnected(Bundle connectionHint);
            void OnConnectionSuspended(int cause);
        }

        public interface IOnConnectionFailedListener
        {
            void OnConnectionFailed(ConnectionResult result);
        }

        public sealed class Builder
        {
            readonly Context _context;
            IConnectionCallbacks _callbacks;

            public Builder(Context context) { _context = context; }

            public Builder AddApi(Api api) => this;
            public Builder AddConnectionCallbacks(IConnectionCallbacks listener) { _callbacks = listener; return this; }
            /// <summary>
            /// The failure listener is dropped, and Connect here always succeeds on the next
            /// main-thread turn, where Play services can report a failed connection.
            /// </summary>
            public Builder AddOnConnectionFailedListener(IOnConnectionFailedListener listener) => this;
            public GoogleApiClient Build() => new GoogleApiClient(_context, _callbacks);
        }
    }
}

namespace Android.Gms.Location
{
    public interface ILocationListener
    {
        void OnLocationChanged(Android.Locations.Location location);
    }

    public sealed class LocationRequest : Java.Lang.Object
    {
        public const int PriorityHighAccuracy = 100;

        LocationRequest() { }

        public static LocationRequest Create() => new LocationRequest();

        /// <summary>
        /// Interval, fastest interval and priority are all ignored here, so they shape neither how
        /// often nor how precisely the place is given.
        /// </summary>
        public LocationRequest SetInterval(long millis) => this;
        public LocationRequest SetFastestInterval(long millis) => this;
        public LocationRequest SetPriority(int priority) => this;
    }

    public interface IFusedLocationProviderApi
    {
        Android.Locations.Location GetLastLocation(GoogleApiClient client);
        void RequestLocationUpdates(GoogleApiClient client, LocationRequest request, ILocationListener listener);
    }

    public static class LocationServices
    {
        public static Api API { get; } = new Api();
        public static IFusedLocationProviderApi FusedLocationApi { get; } = new FusedLocation();

        /// <summary>The phone's place, once the app may know it (else a SecurityException, as Play services throws).</summary>
        class FusedLocation : IFusedLocationProviderApi
        {
            public Android.Locations.Location GetLastLocation(GoogleApiClient client)
            {
                // Whether the client is connected is not checked here, while Play services throws
                // if the client is not yet connected.
                if (client.Context.CheckSelfPermission(Manifest.Permission.AccessFineLocation) != Permission.Granted)
                    throw new Java.Lang.SecurityException("Client must have ACCESS_FINE_LOCATION permission to request PRIORITY_HIGH_ACCURACY locations.");
                var setting = Environment.GetEnvironmentVariable("DEVICE_LOCATION");
                var parts = (string.IsNullOrWhiteSpace(setting) ? "40.7580,-73.9855" : setting).Split(',');
                return new Android.Locations.Location("fused")
                {
                    Latitude = double.Parse(parts[0].Trim(), CultureInfo.InvariantCulture),
                    Longitude = double.Parse(parts[1].Trim(), CultureInfo.InvariantCulture),
                };
            }

            /// <summary>The phone stays where it is: the listener hears of its place once.</summary>
            public void RequestLocationUpdates(GoogleApiClient client, LocationRequest request, ILocationListener listener)
            {
                var location = GetLastLocation(client);
                ActivityThread.Post(() => listener.OnLocationChanged(location));
            }
        }
    }
}

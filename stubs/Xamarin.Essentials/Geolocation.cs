// Stand-in for Xamarin.Essentials' Geolocation: the phone's last known location is the device's
// setting DEVICE_LOCATION ("lat,lon", default Times Square), readable once the device grants
// "location" (setting DEVICE_PERMISSIONS; unset, all are granted).
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    public class PermissionException : UnauthorizedAccessException
    {
        public PermissionException(string message) : base(message)
        {
        }
    }

    public static class Geolocation
    {
        public static Task<Location> GetLastKnownLocationAsync()
        {
            var granted = Environment.GetEnvironmentVariable("DEVICE_PERMISSIONS");
            if (granted != null && !granted.Split(',').Any(p => string.Equals(p.Trim(), "location", StringComparison.OrdinalIgnoreCase)))
                return Task.FromException<Location>(new PermissionException("LocationWhenInUse permission was not granted: Denied"));

            // Unlike Xamarin.Essentials, which gives null when the phone has no last known
            // location, this stub never does: without the setting it returns the default point.
            var setting = Environment.GetEnvironmentVariable("DEVICE_LOCATION");
            var parts = (string.IsNullOrWhiteSpace(setting) ? "40.7580,-73.9855" : setting).Split(',');
            return Task.FromResult(new Location(
                double.Parse(parts[0].Trim(), CultureInfo.InvariantCulture),
                double.Parse(parts[1].Trim(), CultureInfo.InvariantCulture)));
        }
    }
}

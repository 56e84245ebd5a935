// Stand-in for Xamarin.Forms.Maps' Position, Distance and MapSpan: a point on the earth, a length,
// and a region around a centre, with spans from a radius along the earth's surface (a sphere).
using System;

namespace Xamarin.Forms.Maps
{
    public struct Position
    {
        public Position(double latitude, double longitude)
        {
            // Latitude stops at the poles; longitude wraps around into -180..180.
            Latitude = Math.Min(Math.Max(latitude, -90), 90);
            Longitude = longitude - 360 * Math.Floor((longitude + 180) / 360);
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    public struct Distance
    {
        internal const double EarthRadiusMeters = 6371008.8;
        private const double MetersPerMile = 1609.344;

        private Distance(double meters)
        {
            Meters = meters;
        }

        public double Meters { get; }

        public static Distance FromMiles(double miles)
        {
            return new Distance(miles * MetersPerMile);
        }
    }

    public sealed class MapSpan
    {
        public MapSpan(Position center, double latitudeDegrees, double longitudeDegrees)
        {
            Center = center;
            LatitudeDegrees = Math.Min(Math.Abs(latitudeDegrees), 90);
            LongitudeDegrees = Math.Min(Math.Abs(longitudeDegrees), 180);
        }

        public Position Center { get; }
        public double LatitudeDegrees { get; }
        public double LongitudeDegrees { get; }

        /// <summary>
        /// The region reaching the radius north, south, east and west of the centre: the radius is
        /// an arc of the meridian, and an arc of the centre's parallel (shorter towards the poles).
        /// </summary>
        public static MapSpan FromCenterAndRadius(Position center, Distance radius)
        {
            double latitudeRadians = radius.Meters / Distance.EarthRadiusMeters;
            double parallel = Math.Max(Math.Cos(center.Latitude * Math.PI / 180), 1e-9);
            double longitudeRadians = latitudeRadians / parallel;
            return new MapSpan(center, 2 * latitudeRadians * 180 / Math.PI, 2 * longitudeRadians * 180 / Math.PI);
        }
    }
}

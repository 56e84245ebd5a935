// Stand-in for Xamarin.Forms.GoogleMaps' Position and MapSpan: a point on the earth and a region
// around a centre, given in degrees.
using System;

namespace Xamarin.Forms.GoogleMaps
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
    }
}

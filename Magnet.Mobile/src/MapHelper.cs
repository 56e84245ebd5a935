/*
 * Computes the great-circle distance between two coordinates with the spherical law of cosines. It
 * returns statute miles unless kilometers or nautical miles are requested, and MapExtensions
 * supplies the degree and radian conversions it uses.
 */
using System;
using Xamarin.Forms.GoogleMaps;

namespace Magnet.Mobile
{
    public static class MapExtensions
    {
        public static double ToRadian(this double d)
        {
            return d * (Math.PI / 180);
        }

        public static double ToDegree(this double r)
        {
            return r * (180.0 / Math.PI);
        }
    }

    public class MapHelper
    {
        public MapHelper()
        {

        }

        private static double _MilesToKilometers = 1.609344;
        private static double _MilesToNautical = 0.868976242;
        
        public static double Distance(Coordinate coordinate1, Coordinate coordinate2, UnitsOfLength unitsOfLength)
        {
            double theta = coordinate1.Longitude - coordinate2.Longitude;

            // Cosine of the central angle between the points; latitudes and the longitude
            // difference theta are in degrees and are converted here.
            double dist = Math.Sin(coordinate1.Latitude.ToRadian()) * Math.Sin(coordinate2.Latitude.ToRadian()) + Math.Cos(coordinate1.Latitude.ToRadian()) * Math.Cos(coordinate2.Latitude.ToRadian()) * Math.Cos(theta.ToRadian());
                
            // Rounding can push the argument just past 1 for identical or near-identical points,
            // so it is kept within [-1, 1] before Acos.
            dist = Math.Acos(Math.Max(-1.0, Math.Min(1.0, dist)));

            dist = dist.ToDegree();

            // The angle in degrees becomes nautical miles (60 per degree), then statute miles
            // (1.1515 per nautical mile), so 1 degree gives 69.09 miles.
            dist = dist * 60 * 1.1515;

            // Any unit other than Kilometer or NauticalMiles leaves the result in miles; for
            // example, 69.09 miles becomes 111.19 kilometers.
            if (unitsOfLength == UnitsOfLength.Kilometer)
            {
                dist = dist * _MilesToKilometers;
            }
            else if (unitsOfLength == UnitsOfLength.NauticalMiles)
            {
                dist = dist * _MilesToNautical;
            }

            return dist;
        }
    }
}

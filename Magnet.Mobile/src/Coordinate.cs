namespace Magnet.Mobile
{
    /// <summary>
    /// A point in degrees, for MapHelper.Distance.
    /// </summary>
    public class Coordinate
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }

        public Coordinate(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }
    }
}

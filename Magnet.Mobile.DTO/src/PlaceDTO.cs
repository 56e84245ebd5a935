/*
 * A place result: description, place ID and a location with decimal latitude and longitude, nested
 * as Geometry and then Location.
 */
namespace Magnet.Mobile.DTO
{
    public class PlaceDTO
    {
        public string Description { get; set; }
        public string PlaceID { get; set; }
        public Geometry Geometry { get; set; }
    }

    public class Geometry
    {
        public Location Location { get; set; }
    }

    public class Location
    {
        public decimal Lat { get; set; }
        public decimal Lng { get; set; }
    }
}

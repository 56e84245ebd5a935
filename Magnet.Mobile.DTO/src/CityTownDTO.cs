/*
 * An ID and name pair for a city or town.
 */
namespace Magnet.Mobile.DTO
{
    public class CityTownDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }
}

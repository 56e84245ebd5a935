/*
 * An ID and name pair for a district.
 */
namespace Magnet.Mobile.DTO
{
    public class DistrictDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }
}

/*
 * An ID and name pair for a state or province.
 */
namespace Magnet.Mobile.DTO
{
    public class StateProvinceDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }
}

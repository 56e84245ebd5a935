/*
 * One configuration entry as an integer key and a string value.
 */
namespace Magnet.Mobile.DTO
{
    public class CompanyConfigurationDTO
    {
        public int Key { get; set; }
        public string Value { get; set; }
    }
}

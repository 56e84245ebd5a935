/*
 * A language code and name with a right-to-left flag.
 */
namespace Magnet.Mobile.DTO
{
    public class LanguageDTO
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public bool IsRtl { get; set; }
    }
}

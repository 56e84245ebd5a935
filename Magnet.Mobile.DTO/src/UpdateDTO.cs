/*
 * Flags for whether an update is available or required, with its URL.
 */
namespace Magnet.Mobile.DTO
{
    public class UpdateDTO
    {
        public bool IsAvailable { get; set; }
        public bool IsRequired { get; set; }
        public string Url { get; set; }
    }
}

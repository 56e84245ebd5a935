/*
 * A policy's type as a byte, with its title and body text.
 */
namespace Magnet.Mobile.DTO
{
    public class PolicyDTO
    {
        public byte PolicyType { get; set; }
        public string Title { get; set; }
        public string Body { get; set; }
    }
}

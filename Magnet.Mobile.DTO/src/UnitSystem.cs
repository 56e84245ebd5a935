/*
 * Measurement system choice: metric or imperial, numbered 1 and 2.
 */
namespace Magnet.Mobile.DTO
{
    public enum UnitSystem
    {
        Metric = 1,
        Imperial = 2
    }
}

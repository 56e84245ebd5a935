/*
 * Converts objects to and from strings, with the target type given generically.
 */
namespace Magnet.Mobile
{
    public interface IJsonHelper
    {
        string SerializeObject(object o);

        T DeserializeObject<T>(string s);
    }
}

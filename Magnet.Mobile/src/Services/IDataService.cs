/*
 * Declares string storage and retrieval by key through one pair of methods.
 */
namespace Magnet.Mobile.Services
{
    public interface IDataService
    {
        void PutString(string key, string value);
        string GetString(string key);
    }
}

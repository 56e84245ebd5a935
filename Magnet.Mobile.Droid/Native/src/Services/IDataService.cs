/*
 * Contract for storing and reading string values by string key.
 */
namespace Magnet.Mobile.Services
{
    public interface IDataService
    {
        void PutString(string key, string value);
        string GetString(string key);
    }
}

/*
 * Stores plain strings in the app-private "User" shared preferences file; a key that is missing
 * reads back as an empty string.
 */
using Android.App;
using Android.Content;
using Magnet.Mobile.Services;

namespace Magnet.Mobile.Services
{
    public class DataService : IDataService
    {
        private static readonly string CONFIG_FILE_NAME = "User";

        private ISharedPreferences _prefs;

        public DataService()
        {
            _prefs = global::Android.App.Application.Context.GetSharedPreferences(CONFIG_FILE_NAME, FileCreationMode.Private);
        }

        public void PutString(string key, string value)
        {
            var editor = _prefs.Edit();

            // A null value deletes the key instead of storing it, so later reads return the empty
            // default.
            if (value == null)
            {
                editor.Remove(key);
            }
            else
            {
                editor.PutString(key, value);
            }

            // Commit writes to disk synchronously, so the change is saved before PutString
            // returns.
            editor.Commit();
        }

        public string GetString(string key)
        {
            return _prefs.GetString(key, string.Empty);
        }
    }
}

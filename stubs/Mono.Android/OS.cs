// Stand-in for Mono.Android's Android.OS and Android.Runtime namespaces, and the framework's Android.Resource
// constants and Android.Manifest permission names: the members the app calls. The phone runs Android 11 (API 30).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Android.OS
{
    /// <summary>Typed values by key, as an activity's saved state and an intent's extras hold them.</summary>
    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        internal T Get<T>(string key, T defaultValue) => _values.TryGetValue(key, out var value) && value is T typed ? typed : defaultValue;
        internal void Put(string key, object value) => _values[key] = value;

        public bool ContainsKey(string key) => _values.ContainsKey(key);

        public string GetString(string key) => Get<string>(key, null);
        public int GetInt(string key) => Get(key, 0);
        public int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public bool GetBoolean(string key) => Get(key, false);
        public bool GetBoolean(string key, bool defaultValue) => Get(key, defaultValue);
        public sbyte GetByte(string key) => Get<sbyte>(key, 0);
        public sbyte GetByte(string key, sbyte defaultValue) => Get(key, defaultValue);

        public void PutString(string key, string value) => _values[key] = value;
        public void PutInt(string key, int value) => _values[key] = value;
        public void PutBoolean(string key, bool value) => _values[key] = value;
        public void PutByte(string key, sbyte value) => _values[key] = value;
    }

    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.R;
        }
    }

    public enum BuildVersionCodes { M = 23, Oreo = 26, R = 30, S = 31 }

    /// <summary>A window's token (View.WindowToken).</summary>
    public interface IBinder { }
}

namespace Android.Runtime
{
    /// <summary>Called by the resource designers. As Xamarin.Android does, it has the app's designer (the loaded app's
    /// Resource class) give the libraries' designers the app's resource numbers, once.</summary>
    public static class ResourceIdManager
    {
        static bool _updated;

        public static void UpdateIdValues()
        {
            if (_updated || App.ActivityThread.App == null)
                return;
            _updated = true;
            App.ActivityThread.App.GetTypes().Where(t => t.Name == "Resource")
                .Select(t => t.GetMethod("UpdateIdValues", BindingFlags.Public | BindingFlags.Static)).FirstOrDefault(m => m != null)?.Invoke(null, null);
        }
    }

    /// <summary>Marks a parameter that takes an Android enum (no effect here).</summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }
}

namespace Android
{
    public static class Resource
    {
        public static class Attribute
        {
            public const int StateEnabled = 16842910;
            public const int StateChecked = 16842912;
            public const int StatePressed = 16842919;
            public const int ActionBarSize = 16843499;
        }

        /// <summary>The framework's layouts of a spinner's item (a text view) and of its drop-down item.</summary>
        public static class Layout
        {
            public const int SimpleSpinnerItem = 17367048;
            public const int SimpleSpinnerDropDownItem = 17367049;
        }
    }

    public static class Manifest
    {
        public static class Permission
        {
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string CallPhone = "android.permission.CALL_PHONE";
        }
    }
}

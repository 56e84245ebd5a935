// Stand-in for Mono.Android's Android.OS and Android.Runtime namespaces, and the framework's Android.Resource
// constants: the members the app calls. The phone runs Android 11 (API 30).
using System.Collections.Generic;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public string GetString(string key) => _values.TryGetValue(key, out var value) ? value as string : null;

        public void PutString(string key, string value) => _values[key] = value;
    }

    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.R;
        }
    }

    public enum BuildVersionCodes { Oreo = 26, R = 30, Tiramisu = 33 }
}

namespace Android.Runtime
{
    /// <summary>Called by the resource designers; the app has no compiled resources to renumber.</summary>
    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}

namespace Android
{
    public static class Resource
    {
        public static class Attribute
        {
            public const int ActionBarSize = 16843499;
        }
    }
}

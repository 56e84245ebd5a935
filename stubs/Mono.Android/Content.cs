// Stand-in for Mono.Android's Android.Content, Android.Content.PM and Android.Content.Res namespaces: the members
// the app calls. Shared preferences are kept as files in the device's data folder (DEVICE_DATA), assets are
// read from the Assets folder beside the app, or from the folder that DEVICE_ASSETS names where it holds the file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Util;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string NotificationService = "notification";

        static readonly Resources _resources = new Resources();
        static readonly NotificationManager _notificationManager = new NotificationManager();

        public Resources Resources => _resources;
        public AssetManager Assets { get; } = new AssetManager();
        public string PackageName => ActivityThread.App.GetName().Name.ToLowerInvariant();
        public PackageManager PackageManager { get; } = new PackageManager();
        public Resources.Theme Theme { get; } = new Resources.Theme();
        public Context ApplicationContext => Application.Context;

        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Get(name);

        public Java.Lang.Object GetSystemService(string name) => name == NotificationService ? _notificationManager : null;

        public void StartService(Intent intent) => ActivityThread.StartService(intent);
    }

    public enum FileCreationMode { Private = 0 }

    public class Intent : Java.Lang.Object
    {
        public Intent(string action) { Action = action; }

        public Intent(Context packageContext, Type type) { Component = type; }

        public string Action { get; }
        public Type Component { get; }
        public ActivityFlags Flags { get; private set; }
        public Bundle Extras { get; } = new Bundle();

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            Extras.PutString(name, value);
            return this;
        }
    }

    [Flags]
    public enum ActivityFlags { ClearTop = 0x4000000 }

    public enum DialogButtonType { Positive = -1, Negative = -2 }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }

        public int Which { get; }
    }

    public interface ISharedPreferences
    {
        ISharedPreferencesEditor Edit();
        string GetString(string key, string defValue);
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor Remove(string key);
        bool Commit();
    }

    /// <summary>One XML file per name under DEVICE_DATA/shared_prefs, as on a phone.</summary>
    class SharedPreferences : ISharedPreferences
    {
        static readonly Dictionary<string, SharedPreferences> _opened = new Dictionary<string, SharedPreferences>();
        readonly string _file;
        readonly Dictionary<string, string> _values;

        SharedPreferences(string file)
        {
            _file = file;
            _values = File.Exists(file)
                ? XElement.Load(file).Elements("string").ToDictionary(e => (string)e.Attribute("name"), e => e.Value)
                : new Dictionary<string, string>();
        }

        public static SharedPreferences Get(string name)
        {
            lock (_opened)
            {
                if (!_opened.TryGetValue(name, out var prefs))
                    _opened[name] = prefs = new SharedPreferences(Path.Combine(ActivityThread.DataDir, "shared_prefs", name + ".xml"));
                return prefs;
            }
        }

        public string GetString(string key, string defValue)
        {
            lock (_values)
                return _values.TryGetValue(key, out var value) ? value : defValue;
        }

        public ISharedPreferencesEditor Edit() => new Editor(this);

        class Editor : ISharedPreferencesEditor
        {
            readonly SharedPreferences _prefs;
            readonly List<(string Key, string Value)> _changes = new List<(string, string)>();

            public Editor(SharedPreferences prefs) { _prefs = prefs; }

            public ISharedPreferencesEditor PutString(string key, string value) { _changes.Add((key, value)); return this; }

            public ISharedPreferencesEditor Remove(string key) { _changes.Add((key, null)); return this; }

            public bool Commit()
            {
                lock (_prefs._values)
                {
                    foreach (var (key, value) in _changes)
                        if (value == null)
                            _prefs._values.Remove(key);
                        else
                            _prefs._values[key] = value;
                    Directory.CreateDirectory(Path.GetDirectoryName(_prefs._file));
                    File.WriteAllText(_prefs._file, new XElement("map", _prefs._values.Select(v => new XElement("string", new XAttribute("name", v.Key), v.Value))).ToString());
                }
                return true;
            }
        }
    }
}

namespace Android.Content.PM
{
    public class PackageManager : Java.Lang.Object
    {
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) => new PackageInfo();
    }

    public enum PackageInfoFlags { }

    public class PackageInfo : Java.Lang.Object
    {
        public int VersionCode => 1;
    }
}

namespace Android.Content.Res
{
    /// <summary>The app has no compiled resources (no R), so look-ups by name find nothing.</summary>
    public class Resources : Java.Lang.Object
    {
        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

        public int GetIdentifier(string name, string defType, string defPackage) => 0;

        public class Theme : Java.Lang.Object
        {
            public TypedArray ObtainStyledAttributes(int[] attrs) => new TypedArray(attrs);
        }
    }

    public class TypedArray : Java.Lang.Object
    {
        readonly int[] _attrs;

        internal TypedArray(int[] attrs) { _attrs = attrs; }

        /// <summary>The theme's action bar is 56dp high; other attributes are unset.</summary>
        public float GetDimension(int index, float defValue) =>
            _attrs[index] == global::Android.Resource.Attribute.ActionBarSize ? 56 * Application.Context.Resources.DisplayMetrics.Density : defValue;

        public void Recycle() { }
    }

    /// <summary>Reads the files of the app's Assets folder; a file in the folder that DEVICE_ASSETS names stands in for the app's own.</summary>
    public class AssetManager : Java.Lang.Object
    {
        public Stream Open(string fileName)
        {
            var own = Path.Combine(Environment.GetEnvironmentVariable("DEVICE_ASSETS") ?? "/nonexistent", fileName);
            var path = File.Exists(own) ? own : Path.Combine(AppContext.BaseDirectory, "Assets", fileName);
            if (!File.Exists(path))
                throw new Java.IO.FileNotFoundException(fileName);
            return File.OpenRead(path);
        }
    }
}

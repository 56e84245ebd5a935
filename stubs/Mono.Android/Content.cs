// Stand-in for Mono.Android's Android.Content, Android.Content.PM and Android.Content.Res namespaces: the members
// the app calls. Shared preferences are kept as files in the device's data folder (DEVICE_DATA), assets are
// read from the Assets folder beside the app, or from the folder that DEVICE_ASSETS names where it holds the file.
// The app's resources are numbered by its designer classes (Resource.Layout, Resource.Id, ...) and kept as files in the
// Resources folder beside the app: layout/<name>.xml, values/strings.xml, drawable/<name>.*, raw/<name>.*.
// Permissions are granted as the device's setting DEVICE_PERMISSIONS says (unset, all are granted).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string NotificationService = "notification";
        public const string InputMethodService = "input_method";

        static readonly Resources _resources = new Resources();
        static readonly NotificationManager _notificationManager = new NotificationManager();

        public Resources Resources => _resources;
        public AssetManager Assets { get; } = new AssetManager();
        public string PackageName => ActivityThread.App.GetName().Name.ToLowerInvariant();
        public PackageManager PackageManager { get; } = new PackageManager();
        public Resources.Theme Theme { get; } = new Resources.Theme();
        public Context ApplicationContext => Application.Context;

        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Get(name);

        /// <summary>
        /// Only the notification and input method names give a service in this stub. Any other name
        /// gives null, unlike Android, which returns the matching system service.
        /// </summary>
        public Java.Lang.Object GetSystemService(string name) =>
            name == NotificationService ? _notificationManager : name == InputMethodService ? new Views.InputMethods.InputMethodManager() : null;

        public void StartService(Intent intent) => ActivityThread.StartService(intent);

        public void StartActivity(Intent intent) => ActivityThread.StartActivity(intent);

        /// <summary>Location permissions are granted when DEVICE_PERMISSIONS is unset or names "location"; the phone
        /// asks for no other.</summary>
        public Permission CheckSelfPermission(string permission)
        {
            var granted = Environment.GetEnvironmentVariable("DEVICE_PERMISSIONS");
            bool location = permission == Manifest.Permission.AccessFineLocation || permission == Manifest.Permission.AccessCoarseLocation;
            return granted == null || !location || granted.Split(',').Any(p => string.Equals(p.Trim(), "location", StringComparison.OrdinalIgnoreCase))
                ? Permission.Granted : Permission.Denied;
        }
    }

    public enum FileCreationMode { Private = 0 }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionCall = "android.intent.action.CALL";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionSend = "android.intent.action.SEND";
        const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraEmail = "android.intent.extra.EMAIL";

        public Intent() { }

        public Intent(string action) { Action = action; }

        public Intent(string action, Net.Uri uri) { Action = action; Data = uri; }

        public Intent(Context packageContext, Type type) { Component = type; }

        public string Action { get; }
        public Type Component { get; }
        public Net.Uri Data { get; private set; }
        public ActivityFlags Flags { get; private set; }
        public Bundle Extras { get; } = new Bundle();

        /// <summary>The intent a chooser lets the user send to an app of their choice.</summary>
        internal Intent Target { get; private set; }

        /// <summary>
        /// The title is dropped in this stub, unlike Android, which puts the title and the target
        /// into the chooser's extras.
        /// </summary>
        public static Intent CreateChooser(Intent target, string title) => new Intent(ActionChooser) { Target = target };

        public Intent SetData(Net.Uri data)
        {
            Data = data;
            return this;
        }

        /// <summary>
        /// The type is ignored in this stub, unlike Android, which records it as the intent's MIME
        /// type and clears its data.
        /// </summary>
        public Intent SetType(string type) => this;

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent PutExtra(string name, string value) { Extras.PutString(name, value); return this; }
        public Intent PutExtra(string name, int value) { Extras.PutInt(name, value); return this; }
        public Intent PutExtra(string name, bool value) { Extras.PutBoolean(name, value); return this; }
        public Intent PutExtra(string name, sbyte value) { Extras.PutByte(name, value); return this; }
        public Intent PutExtra(string name, string[] value) { Extras.Put(name, value); return this; }

        public string GetStringExtra(string name) => Extras.GetString(name);
        public int GetIntExtra(string name, int defaultValue) => Extras.GetInt(name, defaultValue);
        public bool GetBooleanExtra(string name, bool defaultValue) => Extras.GetBoolean(name, defaultValue);
        public sbyte GetByteExtra(string name, sbyte defaultValue) => Extras.GetByte(name, defaultValue);
        public byte[] GetByteArrayExtra(string name) => Extras.Get<byte[]>(name, null);
    }

    public interface IDialogInterface
    {
        void Dismiss();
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
        /// <summary>
        /// Any package name gives this app's info in this stub, unlike Android, which throws
        /// NameNotFoundException for a package that is not installed.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) => new PackageInfo();
    }

    public enum PackageInfoFlags { }

    public class PackageInfo : Java.Lang.Object
    {
        /// <summary>
        /// The version code is fixed at 1 in this stub, whereas Android reports the installed
        /// package's own code.
        /// </summary>
        public int VersionCode => 1;

        /// <summary>The installed app's version: the device's setting DEVICE_APP_VERSION, default 1.0.</summary>
        public string VersionName => Environment.GetEnvironmentVariable("DEVICE_APP_VERSION") ?? "1.0";
    }

    public enum Permission { Granted = 0, Denied = -1 }

    public enum ScreenOrientation { Portrait = 1 }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

        /// <summary>The number the app's designer gives the resource of that type ("id", "layout", "drawable", ...) and name; 0 if none.</summary>
        public int GetIdentifier(string name, string defType, string defPackage) => ResourceTable.Find(defType, name);

        /// <summary>The name of the view id with the number, as the app's designer names it.</summary>
        public string GetResourceEntryName(int resid) =>
            ResourceTable.NameOf("id", resid) ?? throw new NotFoundException("Unable to find resource ID #0x" + resid.ToString("x"));

        public Drawable GetDrawable(int id) => new Drawable(ResourceTable.NameOf("drawable", id) ?? throw new NotFoundException("Resource ID #0x" + id.ToString("x")));

        /// <summary>
        /// The theme is ignored in this stub, unlike Android, where a themed drawable can resolve
        /// the theme's attributes.
        /// </summary>
        public Drawable GetDrawable(int id, Theme theme) => GetDrawable(id);

        /// <summary>The file Resources/raw/NAME.* beside the app.</summary>
        public Stream OpenRawResource(int id)
        {
            var name = ResourceTable.NameOf("raw", id);
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources", "raw");
            var file = name == null || !Directory.Exists(folder) ? null : Directory.GetFiles(folder, name + ".*").FirstOrDefault();
            return file != null ? File.OpenRead(file) : throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
        }

        public class Theme : Java.Lang.Object
        {
            public TypedArray ObtainStyledAttributes(int[] attrs) => new TypedArray(attrs);
        }

        public class NotFoundException : Util.AndroidRuntimeException
        {
            public NotFoundException(string message) : base(message) { }
        }
    }

    /// <summary>The app's resource numbers, by type and name, as its designer classes (the public classes named Resource in
    /// the app's assemblies, the app's own first) hold them once the app's designer has given them their values.</summary>
    static class ResourceTable
    {
        static Dictionary<string, Dictionary<string, int>> _byName;

        static Dictionary<string, Dictionary<string, int>> ByName
        {
            get
            {
                if (_byName != null)
                    return _byName;
                Runtime.ResourceIdManager.UpdateIdValues();
                var table = new Dictionary<string, Dictionary<string, int>>();
                foreach (var designer in ActivityThread.AppAssemblies.Where(a => a != typeof(ResourceTable).Assembly)
                    .SelectMany(a => a.GetExportedTypes()).Where(t => t.Name == "Resource"))
                    foreach (var kind in designer.GetNestedTypes())
                    {
                        var names = table.TryGetValue(kind.Name.ToLowerInvariant(), out var found) ? found : table[kind.Name.ToLowerInvariant()] = new Dictionary<string, int>();
                        foreach (var number in kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                            names.TryAdd(number.Name, (int)number.GetValue(null));
                    }
                return _byName = table;
            }
        }

        public static int Find(string type, string name) =>
            ByName.TryGetValue(type, out var names) && names.TryGetValue(name, out var value) ? value : 0;

        public static string NameOf(string type, int value) =>
            ByName.TryGetValue(type, out var names) ? names.FirstOrDefault(n => n.Value == value).Key : null;
    }

    public class ColorStateList : Java.Lang.Object
    {
        /// <summary>
        /// The states and colors are dropped in this stub, whereas Android keeps them to pick a
        /// color for each view state.
        /// </summary>
        public ColorStateList(int[][] states, int[] colors) { }
    }

    public class TypedArray : Java.Lang.Object
    {
        readonly int[] _attrs;

        internal TypedArray(int[] attrs) { _attrs = attrs; }

        /// <summary>The theme's action bar is 56dp high; other attributes are unset.</summary>
        public float GetDimension(int index, float defValue) =>
            _attrs[index] == global::Android.Resource.Attribute.ActionBarSize ? 56 * Application.Context.Resources.DisplayMetrics.Density : defValue;

        /// <summary>
        /// Does nothing in this stub, unlike Android, which hands the array back to a pool and
        /// throws if it is recycled twice.
        /// </summary>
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

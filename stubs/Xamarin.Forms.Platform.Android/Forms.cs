// Stand-in for Xamarin.Forms.Platform.Android's Forms.Init: what Forms asks of a platform (the main thread,
// timers, named sizes, the screen), answered by the stand-in phone. Nothing is drawn: the device shows the pages'
// elements (of the renderers only the navigation page's toolbar stands); animations end at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static Context Context { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            Device.PlatformServices = new AndroidPlatformServices();
            Device.Info = new AndroidDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(new SystemResourcesProvider());
            // As on a phone, the app's assemblies are all loaded, so that Forms finds their exported effects and
            // [Dependency] classes (such as Xamarin.Forms.Xaml's resource loader) and the renderers they export.
            LoadReferences(activity.GetType().Assembly, new HashSet<string>());
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
        }

        static void LoadReferences(Assembly assembly, HashSet<string> loaded)
        {
            foreach (var name in assembly.GetReferencedAssemblies())
                if (!name.Name.StartsWith("System") && !name.Name.StartsWith("Microsoft") && loaded.Add(name.Name))
                    LoadReferences(Assembly.Load(name), loaded);
        }

        class AndroidPlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => !ActivityThread.IsMainThread;

            public string RuntimePlatform => Device.Android;

            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            public void BeginInvokeOnMainThread(Action action) => ActivityThread.Post(action);

            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                void Tick()
                {
                    if (callback())
                        ActivityThread.Post(Tick, (long)interval.TotalMilliseconds);
                }
                ActivityThread.Post(Tick, (long)interval.TotalMilliseconds);
            }

            public Ticker CreateTicker() => new NoAnimationTicker();

            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

            public string GetHash(string input) => GetMD5Hash(input);

            public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();

            /// <summary>Android's text sizes in sp.</summary>
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
            {
                NamedSize.Micro => 10,
                NamedSize.Small => 14,
                NamedSize.Medium => 17,
                NamedSize.Large => 22,
                NamedSize.Body => 16,
                NamedSize.Header => 96,
                NamedSize.Title => 24,
                NamedSize.Subtitle => 16,
                NamedSize.Caption => 12,
                _ => 14,
            };

            public Color GetNamedColor(string name) => Color.Default;

            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => new HttpClient().GetStreamAsync(uri, cancellationToken);

            public IIsolatedStorageFile GetUserStoreForApplication() => new AppFiles();

            public void OpenUriAction(Uri uri)
            {
                var kind = uri.Scheme switch { "tel" => "dialer", "mailto" => "email", "geo" => "map", "market" => "store", _ => "browser" };
                Console.WriteLine($"OPEN {kind} {uri.OriginalString}");
            }

            public void QuitApplication() => (Context as Activity)?.Finish();

            /// <summary>Nothing is drawn: a view measures as a line of text.</summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
                new SizeRequest(new Size(Math.Min(widthConstraint, 100), 20));
        }

        /// <summary>Animations are off on this phone, so Forms runs each one straight to its end.</summary>
        class NoAnimationTicker : Ticker
        {
            public override bool SystemEnabled => false;
            protected override void EnableTimer() { }
            protected override void DisableTimer() { }
        }

        /// <summary>The screen of the stand-in phone: 1080 x 1920 pixels at density 3.</summary>
        class AndroidDeviceInfo : DeviceInfo
        {
            const double Density = 3;

            public override Size PixelScreenSize => new Size(1080, 1920);
            public override Size ScaledScreenSize => new Size(1080 / Density, 1920 / Density);
            public override double ScalingFactor => Density;
        }

        /// <summary>The app's private files, kept in the device's data folder.</summary>
        class AppFiles : IIsolatedStorageFile
        {
            static string Full(string path) => Path.Combine(ActivityThread.DataDir, "files", path);

            public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));
            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) =>
                Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
        }

        class SystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }
    }
}

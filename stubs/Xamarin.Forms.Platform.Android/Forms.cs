// Stand-in for Xamarin.Forms.Platform.Android's Forms.Init: what Forms asks of a platform (the main thread,
// timers, named sizes, the screen), answered by the stand-in phone. There are no renderers: nothing is drawn,
// the device shows the pages' elements; animations end at once.
using System;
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
        public static bool IsInitialized { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            Device.PlatformServices = new AndroidPlatformServices();
            Device.Info = new AndroidDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(new SystemResourcesProvider());
            // Finds the exported effects and the [Dependency] classes of the loaded assemblies; there are no renderers.
            Registrar.RegisterAll(Array.Empty<Type>());
            IsInitialized = true;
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

            /// <summary>Only the image renderers cache files here, and there are none.</summary>
            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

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

        class SystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }
    }
}

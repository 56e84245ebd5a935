// Stand-in for Xamarin.Essentials' DeviceInfo, AppInfo and DeviceDisplay: the device is an Android phone
// (Android 11, a 1080 x 1920 pixel screen at density 3, i.e. 360 x 640 dp); the app's version is the device's setting.
namespace Xamarin.Essentials
{
    public readonly struct DevicePlatform
    {
        private readonly string _name;

        private DevicePlatform(string name)
        {
            _name = name;
        }

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");
        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");

        public static bool operator ==(DevicePlatform left, DevicePlatform right) => left._name == right._name;
        public static bool operator !=(DevicePlatform left, DevicePlatform right) => left._name != right._name;
        public override bool Equals(object obj) => obj is DevicePlatform other && other == this;
        public override int GetHashCode() => _name?.GetHashCode() ?? 0;
        public override string ToString() => _name ?? string.Empty;
    }

    public static class DeviceInfo
    {
        public static DevicePlatform Platform => DevicePlatform.Android;

        /// <summary>The operating system's version (the app's own version is AppInfo's, not this).</summary>
        public static string VersionString => "11";
    }

    public static class AppInfo
    {
        /// <summary>The installed app's version name: DEVICE_APP_VERSION, default 1.0.</summary>
        public static string VersionString => System.Environment.GetEnvironmentVariable("DEVICE_APP_VERSION") ?? "1.0";
    }

    public readonly struct DisplayInfo
    {
        public DisplayInfo(double width, double height, double density)
        {
            Width = width;
            Height = height;
            Density = density;
        }

        public double Width { get; }
        public double Height { get; }
        public double Density { get; }
    }

    public static class DeviceDisplay
    {
        public static DisplayInfo MainDisplayInfo { get; } = new DisplayInfo(1080, 1920, 3);
    }
}

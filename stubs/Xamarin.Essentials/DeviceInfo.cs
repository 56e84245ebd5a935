// Stand-in for Xamarin.Essentials' DeviceInfo, AppInfo and DeviceDisplay: the device is an Android phone
// whose screen is 1080 pixels wide at density 3 (360 dp); the app's version is the device's setting.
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
    }

    public static class DeviceInfo
    {
        public static DevicePlatform Platform => DevicePlatform.Android;
    }

    public static class AppInfo
    {
        /// <summary>The installed app's version name: DEVICE_APP_VERSION, default 1.0.</summary>
        public static string VersionString => System.Environment.GetEnvironmentVariable("DEVICE_APP_VERSION") ?? "1.0";
    }

    public readonly struct DisplayInfo
    {
        public DisplayInfo(double width, double density)
        {
            Width = width;
            Density = density;
        }

        public double Width { get; }
        public double Density { get; }
    }

    public static class DeviceDisplay
    {
        public static DisplayInfo MainDisplayInfo { get; } = new DisplayInfo(1080, 3);
    }
}

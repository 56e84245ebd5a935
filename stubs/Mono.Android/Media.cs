// Stand-in for Mono.Android's Android.Media, Android.Net and Android.Locations namespaces: the members the app calls.
namespace Android.Media
{
    public static class RingtoneManager
    {
        /// <summary>
        /// Every type gives the notification sound in this stub, unlike Android, which keeps
        /// separate defaults for ringtones and alarms.
        /// </summary>
        public static Net.Uri GetDefaultUri(RingtoneType type) => Net.Uri.Parse("content://settings/system/notification_sound");
    }

    public enum RingtoneType { Notification = 2 }

    public enum AudioContentType { Sonification = 4 }

    public enum AudioUsageKind { Notification = 5 }

    public class AudioAttributes : Java.Lang.Object
    {
        public class Builder
        {
            public Builder SetContentType(AudioContentType contentType) => this;
            public Builder SetUsage(AudioUsageKind usage) => this;
            public AudioAttributes Build() => new AudioAttributes();
        }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string _text;

        Uri(string text) { _text = text; }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public static Uri FromParts(string scheme, string ssp, string fragment) =>
            new Uri(scheme + ":" + System.Uri.EscapeDataString(ssp).Replace("%40", "@") + (fragment == null ? "" : "#" + System.Uri.EscapeDataString(fragment)));

        public override string ToString() => _text;
    }
}

namespace Android.Locations
{
    public class Location : Java.Lang.Object
    {
        public Location(string provider) { }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}

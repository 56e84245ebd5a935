// Stand-in for Google Play services' GCM push and Instance ID (Android.Gms.Gcm, Android.Gms.Iid): the push token
// is made on the phone and kept in its preferences; a push message arrives as a c2dm RECEIVE intent (the device's
// `push` command) whose extras reach the listener service's OnMessageReceived on a worker thread.
using System;
using Android.App;
using Android.Content;
using Android.OS;

namespace Android.Gms.Gcm
{
    public class GcmListenerService : Service
    {
        public virtual void OnMessageReceived(string from, Bundle data) { }

        public override void OnStartCommand(Intent intent) =>
            ActivityThread.RunInBackground(() => OnMessageReceived(intent.Extras.GetString("from"), intent.Extras));
    }

    public static class GoogleCloudMessaging
    {
        public const string InstanceIdScope = "GCM";
    }

    public class GcmPubSub : Java.Lang.Object
    {
        public static GcmPubSub GetInstance(Context context) => new GcmPubSub();

        public void Subscribe(string registrationToken, string topic, Bundle extras)
        {
            if (topic == null || !topic.StartsWith("/topics/"))
                throw new Java.Lang.IllegalArgumentException("Invalid topic name: " + topic);
        }
    }
}

namespace Android.Gms.Iid
{
    public class InstanceIDListenerService : Service
    {
        public virtual void OnTokenRefresh() { }
    }

    public class InstanceID : Java.Lang.Object
    {
        readonly ISharedPreferences _store;

        InstanceID(Context context) { _store = context.GetSharedPreferences("com.google.android.gms.appid", FileCreationMode.Private); }

        public static InstanceID GetInstance(Context context) => new InstanceID(context);

        /// <summary>Blocking, as it would reach Google's servers: not on the main thread. One token per sender and scope.</summary>
        public string GetToken(string authorizedEntity, string scope, Bundle extras)
        {
            if (ActivityThread.IsMainThread)
                throw new Java.IO.IOException("MAIN_THREAD");
            if (string.IsNullOrEmpty(authorizedEntity))
                throw new Java.IO.IOException("INVALID_SENDER");
            var key = $"|T|{authorizedEntity}|{scope}";
            var token = _store.GetString(key, null);
            if (token == null)
            {
                token = "gcm-" + Guid.NewGuid().ToString("N");
                _store.Edit().PutString(key, token).Commit();
            }
            return token;
        }
    }
}

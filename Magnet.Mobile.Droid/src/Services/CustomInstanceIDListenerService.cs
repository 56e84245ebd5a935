/*
 * When the push token is refreshed, starts RegistrationIntentService, which fetches a new token
 * and registers it again with the app server.
 */
using Android.App;
using Android.Content;
using Android.Gms.Iid;
using Android.Util;

namespace Magnet.Mobile.Services
{
    [Service(Exported = false), IntentFilter(new[] { "com.google.android.gms.iid.InstanceID" })]
    class CustomInstanceIDListenerService : InstanceIDListenerService
    {
        public override void OnTokenRefresh()
        {
            Intent intent = new Intent(this, typeof(RegistrationIntentService));
            StartService(intent);
        }
    }
}

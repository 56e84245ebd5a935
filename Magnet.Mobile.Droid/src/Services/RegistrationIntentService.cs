/*
 * Obtains a push device token and registers it with both the app server and the push topic
 * service. OnHandleIntent runs on the IntentService's worker thread. It fetches a token for the
 * company's sender ID, sends it to the server through ShopService and subscribes it to the
 * "global" topic. The token is saved on the user service only after the server reports success, so
 * a failed registration leaves the stored token unchanged. Any exception along the way is logged,
 * not rethrown.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Gcm;
using Android.Gms.Iid;
using Android.OS;
using Android.Util;
using Magnet.Mobile.Services;
using Magnet.Mobile.DTO;
using Magnet.Mobile;
using System; 

namespace Magnet.Mobile.Services
{
    [Service(Exported = false)]
    public class RegistrationIntentService : IntentService
    {
        private static readonly string[] Topics = { "global" };

        private ISessionService _sessionService;
        private IUserService _userService;
        private ShopService _shopService;
        private string _deviceTokenString;

        public RegistrationIntentService() : base("RegistrationIntentService")
        {
            // These services come from the shared container, so the container must be set up
            // before Android creates this service.
            _sessionService = Container.Resolve<ISessionService>();
            _userService = Container.Resolve<IUserService>();
            _shopService = Container.Resolve<ShopService>();
        }

        protected int GetAppVersion(Context context)
        {
            var packageInfo = context.PackageManager.GetPackageInfo(context.PackageName, 0);
            return packageInfo.VersionCode;
        }

        protected override void OnHandleIntent(Intent intent)
        {
            try
            {                                       
                // Keeps the token fetch, server registration and topic subscription in one
                // critical section per service instance.
                lock (this)
                {

                    InstanceID instanceID = InstanceID.GetInstance(this);
                    // Needs Company already loaded, because the sender ID comes from its
                    // AndroidGcmProjectID. A null Company throws and the error is logged below.
                    _deviceTokenString = instanceID.GetToken(_sessionService.Company.AndroidGcmProjectID, GoogleCloudMessaging.InstanceIdScope, null);

                    SendRegistrationToAppServer(_deviceTokenString);

                    // subscribe to topics in Google Cloud Servers
                    SubscribeToTopics(_deviceTokenString, Topics);
                }
            }
            catch (Exception e)
            {
                Log.Error("RegistrationIntentService", "Push registration failed: " + e);
            }
        }

        void SendRegistrationToAppServer(string token)
        {            
            _shopService.SubscribePushNotification(
                companyID: _sessionService.Company.ID, 
                deviceType: DeviceType.Android, 
                deviceToken: token, 
                callback: HandleSubscribePushNotificationCompleted);
        }

        void HandleSubscribePushNotificationCompleted(RestResponse<BaseResponse> response)
        {            
            // Only a completed call with ErrorCode 0 saves the token; any other result leaves
            // DeviceToken as it was.
            if (response.ResponseStatus == RestResponseStatus.Completed    
                && response.Data.ErrorCode == 0)
            {
                _userService.DeviceToken = _deviceTokenString;
            }
        }

        void SubscribeToTopics(string token, string[] topics)
        {
            foreach (var topic in topics)
            {
                GcmPubSub pubSub = GcmPubSub.GetInstance(this);
                // Each topic name gets the "/topics/" prefix, so "global" becomes
                // "/topics/global".
                pubSub.Subscribe(token, "/topics/" + topic, null);
            }
        }
    }
}

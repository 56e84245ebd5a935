/*
 * Turns incoming push messages into system notifications that open MainActivity when tapped.
 * OnMessageReceived reads the text and an optional sound flag from the message data.
 * SendNotification wraps the launch intent in a PendingIntent, and BuildNotification posts it; on
 * Android 8.0 and later it goes through the "default" channel, which CreateNotificationChannel
 * creates only once. Each new notification uses a fixed ID, so it replaces the one before rather
 * than stacking.
 */
using Android.App;
using Android.Content;
using Android.Gms.Gcm;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Util;
using Magnet.Mobile.Helpers;
using Magnet.Mobile.Droid;
using System;
using Magnet.Mobile.Services;
using Magnet.Mobile.DTO;

namespace Magnet.Mobile.Services
{
    [Service(Exported = false), IntentFilter(new[] { "com.google.android.c2dm.intent.RECEIVE" })]
    public class CustomGcmListenerService : GcmListenerService
    {
        // Channel ID shared by channel creation and every notification posted on Android 8.0 and
        // later.
        public static String PRIMARY_CHANNEL = "default";
       
        public override void OnMessageReceived(string from, Bundle data)
        {
            var message = data.GetString("message");

            // when a push notification is sent from server, if sound filed is set, sound will be played, otherwise not
            var withSound = false;
            var soundString = data.GetString("sound");
            if (soundString != null)
            {
                // Only text that bool.TryParse accepts as true, such as "true" or "True", turns
                // sound on; "1", "yes" or a missing key leave it off.
                bool.TryParse(soundString, out withSound);
            }
            SendNotification(message, withSound);
        }
        void SendNotification(string message, bool withSound)
        {
            var intent = new Intent(this, typeof(MainActivity));
            // ClearTop closes any activities stacked above MainActivity when it is already
            // running.
            intent.AddFlags(ActivityFlags.ClearTop);
            // Before API 31 the intent is one-shot and mutable. From API 31, which needs a
            // mutability flag, it is immutable and can be used again.
            PendingIntentFlags flags = Build.VERSION.SdkInt >= BuildVersionCodes.S ? PendingIntentFlags.Immutable : PendingIntentFlags.OneShot;
            var pendingIntent = PendingIntent.GetActivity(this, 0, intent, flags);
           
            BuildNotification(this, message, pendingIntent, withSound);
        }

        public void BuildNotification(Context context, string message, PendingIntent pendingIntent, bool withSound)
        {
            NotificationManager notificationManager = (NotificationManager)GetSystemService(NotificationService);
            Notification.BigTextStyle style = new Notification.BigTextStyle();
            style.BigText(message);
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Oreo)
            {
                notificationManager = CreateNotificationChannel(notificationManager, withSound);
                var notification = new Notification.Builder(context, PRIMARY_CHANNEL)
                    .SetSmallIcon(DrawableHelper.GetMipmapId(this,"icon"))
                    .SetContentText(message)
                    .SetVisibility(NotificationVisibility.Public)
                    .SetAutoCancel(true)
                    .SetStyle(style)
                    .SetContentIntent(pendingIntent);
                // Sound set on the notification only takes effect before 8.0; from 8.0 on, the
                // channel's sound setting applies.
                if (withSound)
                {
                    notification.SetSound(RingtoneManager.GetDefaultUri(RingtoneType.Notification));
                }
                else
                {
                    notification.SetSound(null);
                }
                // ID 1 here and 0 below: each version posts under one fixed ID, so a new message
                // replaces the one still shown.
                notificationManager.Notify(1, notification.Build());
            }
            else
            {
                var notification = new Notification.Builder(context)
                    .SetSmallIcon(DrawableHelper.GetMipmapId(this,"icon"))
                    .SetContentText(message)
                    .SetVisibility(NotificationVisibility.Public)
                    .SetAutoCancel(true)
                    .SetStyle(style)
                    .SetContentIntent(pendingIntent);
                if (withSound)
                {
                    notification.SetSound(RingtoneManager.GetDefaultUri(RingtoneType.Notification));
                }
                else
                {
                    notification.SetSound(null);
                }
                notificationManager.Notify(0, notification.Build());
            }
        }

        public NotificationManager CreateNotificationChannel(NotificationManager notificationManager, bool withSound)
        {
            // Returns early when the channel exists, so the sound choice of the message that first
            // created it stays in force; Android also ignores later sound changes to an existing
            // channel.
            if (notificationManager.GetNotificationChannel(PRIMARY_CHANNEL) != null)
            {
                return notificationManager;
            }

            // "Default" is the channel name shown in system settings; Default importance lets it
            // make sound without popping up on screen.
            var channel = new NotificationChannel(PRIMARY_CHANNEL, "Default", NotificationImportance.Default);
            if (withSound)
            {
                var audioAttributes = new AudioAttributes.Builder()
                .SetContentType(AudioContentType.Sonification)
                .SetUsage(AudioUsageKind.Notification)
                .Build();
                channel.SetSound(RingtoneManager.GetDefaultUri(RingtoneType.Notification), audioAttributes);
            }
            else
            {
                // Passing null for both clears the channel's sound, which would otherwise be the
                // default notification sound.
                channel.SetSound(null, null);
            }


            notificationManager.CreateNotificationChannel(channel);
            return notificationManager;
        }
    }
}

// Stand-in for Mono.Android's Android.App namespace: the members the app calls. Activities, services, dialogs and
// notifications hand their work to ActivityThread, the system side of this stand-in.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Media;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public class Application : Context
    {
        public static Context Context { get; internal set; }
    }

    public class Activity : Context
    {
        protected internal virtual void OnCreate(Bundle savedInstanceState) { }
        protected internal virtual void OnStart() { }
        protected internal virtual void OnResume() { }
        protected internal virtual void OnPause() { }
        protected internal virtual void OnStop() { }
        protected internal virtual void OnDestroy() { }

        public virtual void OnBackPressed() => Finish();

        public void Finish() => ActivityThread.Finish(this);
    }

    public class Service : Context
    {
        public virtual void OnStartCommand(Intent intent) { }
    }

    /// <summary>Handles each intent on a worker thread, one at a time.</summary>
    public abstract class IntentService : Service
    {
        readonly object _worker = new object();

        protected IntentService(string name) { }

        protected internal abstract void OnHandleIntent(Intent intent);

        public override void OnStartCommand(Intent intent) =>
            ActivityThread.RunInBackground(() => { lock (_worker) OnHandleIntent(intent); });
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public bool Exported { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }

        public string[] Actions { get; }
    }

    public class Dialog : Java.Lang.Object
    {
        bool _cancelable = true;

        public Dialog(Context context) { Context = context; }

        public Context Context { get; }
        public Window Window { get; } = new Window();

        public void SetCancelable(bool flag) => _cancelable = flag;

        public void Show()
        {
            if (!ActivityThread.IsMainThread)
                throw new Util.AndroidRuntimeException("Only the original thread that created a view hierarchy can touch its views.");
            if (!ActivityThread.Dialogs.Contains(this))
                ActivityThread.Dialogs.Add(this);
        }

        public void Dismiss() => ActivityThread.Dialogs.Remove(this);

        public void OnBackPressed()
        {
            if (_cancelable)
                Dismiss();
        }
    }

    /// <summary>Its window holds the title, the message and the buttons as views.</summary>
    public class AlertDialog : Dialog
    {
        readonly TextView _title, _message;

        protected AlertDialog(Context context) : base(context)
        {
            var content = new LinearLayout(context) { Orientation = Orientation.Vertical };
            content.AddView(_title = new TextView(context) { Visibility = ViewStates.Gone });
            content.AddView(_message = new TextView(context) { Visibility = ViewStates.Gone });
            Window.DecorView = content;
        }

        public void SetTitle(string title)
        {
            _title.Text = title;
            _title.Visibility = string.IsNullOrEmpty(title) ? ViewStates.Gone : ViewStates.Visible;
        }

        public void SetMessage(string message)
        {
            _message.Text = message;
            _message.Visibility = string.IsNullOrEmpty(message) ? ViewStates.Gone : ViewStates.Visible;
        }

        void SetButton(int which, string text, EventHandler<DialogClickEventArgs> handler)
        {
            var button = new Button(Context) { Text = text };
            button.Click += (s, e) =>
            {
                handler?.Invoke(this, new DialogClickEventArgs(which));
                Dismiss();
            };
            ((ViewGroup)Window.DecorView).AddView(button);
        }

        public class Builder
        {
            readonly Context _context;
            string _title, _message;
            View _view;
            bool _cancelable = true;
            readonly List<(int Which, string Text, EventHandler<DialogClickEventArgs> Handler)> _buttons = new List<(int, string, EventHandler<DialogClickEventArgs>)>();

            public Builder(Context context) { _context = context; }

            public Builder SetTitle(string title) { _title = title; return this; }
            public Builder SetMessage(string message) { _message = message; return this; }
            public Builder SetCancelable(bool cancelable) { _cancelable = cancelable; return this; }
            public Builder SetView(View view) { _view = view; return this; }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            { _buttons.Add(((int)DialogButtonType.Positive, text, handler)); return this; }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            { _buttons.Add(((int)DialogButtonType.Negative, text, handler)); return this; }

            /// <summary>A list of items, each a button whose click tells its index.</summary>
            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler)
            {
                for (int i = 0; i < items.Length; i++)
                    _buttons.Add((i, items[i], handler));
                return this;
            }

            public AlertDialog Create()
            {
                var dialog = new AlertDialog(_context);
                dialog.SetTitle(_title);
                dialog.SetMessage(_message);
                dialog.SetCancelable(_cancelable);
                if (_view != null)
                    ((ViewGroup)dialog.Window.DecorView).AddView(_view);
                foreach (var button in _buttons)
                    dialog.SetButton(button.Which, button.Text, button.Handler);
                return dialog;
            }

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }
        }
    }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context)
        {
            ((ViewGroup)Window.DecorView).AddView(new ProgressBar(context), 0);
        }
    }

    public class PendingIntent : Java.Lang.Object
    {
        readonly Intent _intent;

        PendingIntent(Intent intent) { _intent = intent; }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(intent);

        public void Send() => ActivityThread.StartActivity(_intent);
    }

    [Flags]
    public enum PendingIntentFlags { OneShot = 0x40000000, Immutable = 0x4000000 }

    public class Notification : Java.Lang.Object
    {
        public string ContentText { get; private set; }
        public PendingIntent ContentIntent { get; private set; }
        public bool AutoCancel { get; private set; }

        public abstract class Style : Java.Lang.Object { }

        public class BigTextStyle : Style
        {
            public BigTextStyle BigText(string text) => this;
        }

        public class Builder
        {
            readonly Notification _notification = new Notification();

            public Builder(Context context) { }
            public Builder(Context context, string channelId) { }

            public Builder SetSmallIcon(int icon) => this;
            public Builder SetContentText(string text) { _notification.ContentText = text; return this; }
            public Builder SetVisibility(NotificationVisibility visibility) => this;
            public Builder SetAutoCancel(bool autoCancel) { _notification.AutoCancel = autoCancel; return this; }
            public Builder SetStyle(Style style) => this;
            public Builder SetContentIntent(PendingIntent intent) { _notification.ContentIntent = intent; return this; }
            public Builder SetSound(Net.Uri sound) => this;
            public Notification Build() => _notification;
        }
    }

    public enum NotificationVisibility { Public = 1 }

    public enum NotificationImportance { Default = 3 }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance) { Id = id; }

        public string Id { get; }

        public void SetSound(Net.Uri sound, AudioAttributes audioAttributes) { }
    }

    /// <summary>Posted notifications show in the device's status bar.</summary>
    public class NotificationManager : Java.Lang.Object
    {
        static readonly Dictionary<string, NotificationChannel> _channels = new Dictionary<string, NotificationChannel>();

        public void Notify(int id, Notification notification) => ActivityThread.Post(() => ActivityThread.Notifications[id] = notification);

        public NotificationChannel GetNotificationChannel(string channelId) => _channels.TryGetValue(channelId, out var c) ? c : null;

        public void CreateNotificationChannel(NotificationChannel channel) => _channels[channel.Id] = channel;
    }
}

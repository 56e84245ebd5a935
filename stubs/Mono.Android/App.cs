// Stand-in for Mono.Android's Android.App namespace: the members the app calls. Activities, services, dialogs and
// notifications hand their work to ActivityThread, the system side of this stand-in.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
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

    /// <summary>A screen: its window shows the content view under its action bar (the title and the options menu),
    /// unless it asked for no title.</summary>
    public class Activity : Context
    {
        Toolbar _toolbar;
        string _title;
        bool _noTitle;

        public Intent Intent { get; set; }
        public Window Window { get; } = new Window();

        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                if (_toolbar != null)
                    _toolbar.Title = value;
            }
        }
        public ScreenOrientation RequestedOrientation { get; set; }
        public LayoutInflater LayoutInflater => LayoutInflater.From(this);
        public FragmentManager FragmentManager { get; } = new FragmentManager();

        internal (Activity Activity, int RequestCode) Caller { get; set; }
        internal Result ResultCode { get; private set; } = Result.Canceled;
        internal Intent ResultData { get; private set; }

        protected internal virtual void OnCreate(Bundle savedInstanceState) { }
        protected internal virtual void OnStart() { }
        protected internal virtual void OnResume() { }
        protected internal virtual void OnPause() { }
        protected internal virtual void OnStop() { }
        protected internal virtual void OnDestroy() { }
        protected internal virtual void OnSaveInstanceState(Bundle outState) { }
        protected internal virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }

        public virtual void OnBackPressed() => Finish();

        public void Finish() => ActivityThread.Finish(this);

        public bool RequestWindowFeature(WindowFeatures featureId)
        {
            // Every call returns true, and asking for any feature other than NoTitle clears an
            // earlier NoTitle request in this stub. Android instead adds each requested feature to
            // the window's set.
            _noTitle = featureId == WindowFeatures.NoTitle;
            return true;
        }

        /// <summary>The window shows the action bar (unless the activity asked for no title) above the layout's views.</summary>
        public void SetContentView(int layoutResID)
        {
            var decor = new LinearLayout(this) { Orientation = Orientation.Vertical };
            if (!_noTitle)
                decor.AddView(_toolbar = new Toolbar(this) { Title = _title });
            var content = new FrameLayout(this);
            decor.AddView(content);
            Window.DecorView = decor;
            LayoutInflater.Inflate(layoutResID, content, true);
        }

        public View FindViewById(int id) => Window.DecorView?.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        public void RunOnUiThread(Action action)
        {
            if (ActivityThread.IsMainThread)
                action();
            else
                ActivityThread.Post(action);
        }

        public void StartActivityForResult(Intent intent, int requestCode) => ActivityThread.StartActivity(intent, this, requestCode);

        public void SetResult(Result resultCode) => SetResult(resultCode, null);

        public void SetResult(Result resultCode, Intent data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;

        /// <summary>The options menu is made again (OnCreateOptionsMenu), once the queue gets to it.</summary>
        public void InvalidateOptionsMenu() => ActivityThread.Post(() =>
        {
            var menu = new MenuBuilder();
            if (OnCreateOptionsMenu(menu) && _toolbar != null)
                _toolbar.Menu = menu;
        });

        /// <summary>The phone answers as its setting DEVICE_PERMISSIONS says (see CheckSelfPermission).</summary>
        public void RequestPermissions(string[] permissions, int requestCode) =>
            ActivityThread.Post(() => OnRequestPermissionsResult(requestCode, permissions, permissions.Select(CheckSelfPermission).ToArray()));

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
    }

    public enum Result { Canceled = 0, Ok = -1 }

    /// <summary>A part of an activity's screen made by a class of its own (a layout's fragment tag).</summary>
    public class Fragment : Java.Lang.Object
    {
        public int Id { get; internal set; }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
    }

    public class FragmentManager : Java.Lang.Object
    {
        internal List<Fragment> Fragments { get; } = new List<Fragment>();

        public Fragment FindFragmentById(int id) => Fragments.LastOrDefault(f => f.Id == id);
    }

    public class Service : Context
    {
        public virtual void OnStartCommand(Intent intent) { }
    }

    /// <summary>Handles each intent on a worker thread, one at a time.</summary>
    public abstract class IntentService : Service
    {
        readonly object _worker = new object();

        /// <summary>
        /// The name is ignored in this stub, while Android's IntentService uses it to name its
        /// worker thread.
        /// </summary>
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
        public string Theme { get; set; }
        public bool NoHistory { get; set; }
        public bool AlwaysRetainTaskState { get; set; }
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

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        bool _cancelable = true;

        public Dialog(Context context) { Context = context; }

        public Context Context { get; }
        public Window Window { get; } = new Window();

        public void SetCancelable(bool flag) => _cancelable = flag;

        public void SetContentView(View view) => Window.DecorView = view;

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

    /// <summary>Its window holds the title, the message, its own view and the buttons as views.</summary>
    public class AlertDialog : Dialog
    {
        readonly TextView _title, _message;
        View _view;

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

        /// <summary>The dialog's own view, below the message, in place of the one it had.</summary>
        public void SetView(View view)
        {
            var content = (ViewGroup)Window.DecorView;
            if (_view != null)
                content.RemoveView(_view);
            content.AddView(_view = view, 2);
        }

        /// <summary>
        /// The four spacing arguments are ignored in this stub, so the view gets no padding around
        /// it, unlike Android, which applies them.
        /// </summary>
        public void SetView(View view, int viewSpacingLeft, int viewSpacingTop, int viewSpacingRight, int viewSpacingBottom) => SetView(view);

        private protected void SetButton(int which, string text, EventHandler<DialogClickEventArgs> handler)
        {
            var button = new Button(Context) { Text = text };
            button.Click += (s, e) =>
            {
                handler?.Invoke(this, new DialogClickEventArgs(which));
                Dismiss();
            };
            ((ViewGroup)Window.DecorView).AddView(button);
        }

        /// <summary>A list of choices as radio buttons, the checked one told to the handler; the dialog stays.</summary>
        void SetChoices(string[] items, int checkedItem, EventHandler<DialogClickEventArgs> handler)
        {
            var radios = new List<RadioButton>();
            for (int i = 0; i < items.Length; i++)
            {
                int which = i;
                var radio = new RadioButton(Context) { Text = items[i], Checked = i == checkedItem };
                radio.Click += (s, e) =>
                {
                    radios.ForEach(r => r.Checked = r == radio);
                    handler?.Invoke(this, new DialogClickEventArgs(which));
                };
                radios.Add(radio);
                ((ViewGroup)Window.DecorView).AddView(radio);
            }
        }

        public class Builder
        {
            readonly Context _context;
            string _title, _message;
            View _view;
            bool _cancelable = true;
            (string[] Items, int Checked, EventHandler<DialogClickEventArgs> Handler) _choices;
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

            public Builder SetSingleChoiceItems(string[] items, int checkedItem, EventHandler<DialogClickEventArgs> handler)
            { _choices = (items, checkedItem, handler); return this; }

            public AlertDialog Create()
            {
                var dialog = new AlertDialog(_context);
                dialog.SetTitle(_title);
                dialog.SetMessage(_message);
                dialog.SetCancelable(_cancelable);
                if (_view != null)
                    dialog.SetView(_view);
                if (_choices.Items != null)
                    dialog.SetChoices(_choices.Items, _choices.Checked, _choices.Handler);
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

    /// <summary>A date picker with OK and Cancel; OK tells the picked date.</summary>
    public class DatePickerDialog : AlertDialog
    {
        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context)
        {
            var picker = new DatePicker(context);
            picker.UpdateDate(year, monthOfYear, dayOfMonth);
            SetView(picker);
            SetButton((int)DialogButtonType.Positive, "OK", (s, e) => callBack?.Invoke(this, new DateSetEventArgs(picker.Year, picker.Month, picker.DayOfMonth)));
            SetButton((int)DialogButtonType.Negative, "Cancel", null);
        }

        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(int year, int monthOfYear, int dayOfMonth) { Date = new DateTime(year, monthOfYear + 1, dayOfMonth); }

            public DateTime Date { get; }
        }
    }

    /// <summary>A time picker with OK and Cancel; OK tells the picked time.</summary>
    public class TimePickerDialog : AlertDialog
    {
        /// <summary>
        /// is24HourView is ignored in this stub, so the picker has no 12- or 24-hour mode set,
        /// unlike Android, which shows the clock in the requested format.
        /// </summary>
        public TimePickerDialog(Context context, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView) : base(context)
        {
            var picker = new TimePicker(context) { Hour = hourOfDay, Minute = minute };
            SetView(picker);
            SetButton((int)DialogButtonType.Positive, "OK", (s, e) => callBack?.Invoke(this, new TimeSetEventArgs(picker.Hour, picker.Minute)));
            SetButton((int)DialogButtonType.Negative, "Cancel", null);
        }

        public class TimeSetEventArgs : EventArgs
        {
            public TimeSetEventArgs(int hourOfDay, int minute) { HourOfDay = hourOfDay; Minute = minute; }

            public int HourOfDay { get; }
            public int Minute { get; }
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

        /// <summary>
        /// The request code and the flags are ignored in this stub, so each call wraps its own
        /// intent. On Android, the request code tells apart pending intents for equal intents, and
        /// the flags decide things such as one-shot use and mutability.
        /// </summary>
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
            /// <summary>
            /// The text is dropped in this stub, so the expanded notification shows nothing extra,
            /// unlike Android, which shows this text when the notification is expanded.
            /// </summary>
            public BigTextStyle BigText(string text) => this;
        }

        public class Builder
        {
            readonly Notification _notification = new Notification();

            public Builder(Context context) { }
            public Builder(Context context, string channelId) { }

            /// <summary>
            /// The icon is ignored in this stub, while Android requires a small icon before a
            /// notification can be posted.
            /// </summary>
            public Builder SetSmallIcon(int icon) => this;
            public Builder SetContentText(string text) { _notification.ContentText = text; return this; }
            public Builder SetVisibility(NotificationVisibility visibility) => this;
            public Builder SetAutoCancel(bool autoCancel) { _notification.AutoCancel = autoCancel; return this; }
            /// <summary>
            /// The style is dropped in this stub, so the built notification carries no expanded
            /// layout.
            /// </summary>
            public Builder SetStyle(Style style) => this;
            public Builder SetContentIntent(PendingIntent intent) { _notification.ContentIntent = intent; return this; }
            /// <summary>
            /// The sound is ignored in this stub, so the built notification carries no sound.
            /// </summary>
            public Builder SetSound(Net.Uri sound) => this;
            public Notification Build() => _notification;
        }
    }

    public enum NotificationVisibility { Public = 1 }

    public enum NotificationImportance { Default = 3 }

    public class NotificationChannel : Java.Lang.Object
    {
        /// <summary>
        /// The name and importance are ignored in this stub, unlike Android, where they are shown
        /// in the app's notification settings and decide how strongly the channel's notifications
        /// interrupt.
        /// </summary>
        public NotificationChannel(string id, string name, NotificationImportance importance) { Id = id; }

        public string Id { get; }

        /// <summary>
        /// This does nothing in this stub, while Android stores the sound and audio attributes on
        /// the channel and plays them for its notifications.
        /// </summary>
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

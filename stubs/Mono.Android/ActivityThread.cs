// Stand-in for the system side of Android behind Mono.Android (the hidden android.app.ActivityThread and the
// system services around it): the main thread's message queue, the activity back stack, started services,
// shown dialogs and posted notifications. The device (stubs/AndroidDevice) drives it; app code never calls it.
// Intents for other apps (a URI to view, a number to call, an e-mail to send) are printed as `OPEN <kind> <target>`,
// as the Forms side's Xamarin.Essentials stand-in prints them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.Content;
using Android.OS;

namespace Android.App
{
    public static class ActivityThread
    {
        static readonly object _lock = new object();
        static readonly List<(DateTime Due, Action Action)> _queue = new List<(DateTime, Action)>();
        static readonly Dictionary<Type, Service> _services = new Dictionary<Type, Service>();
        static int _background;

        public static Thread MainThread { get; private set; }
        public static Assembly App { get; private set; }
        public static List<Activity> Activities { get; } = new List<Activity>();
        public static List<Dialog> Dialogs { get; } = new List<Dialog>();
        public static SortedDictionary<int, Notification> Notifications { get; } = new SortedDictionary<int, Notification>();
        public static Activity Top => Activities.LastOrDefault();
        public static bool IsMainThread => Thread.CurrentThread == MainThread;
        public static string DataDir => Path.GetFullPath(Environment.GetEnvironmentVariable("DEVICE_DATA") ?? ".device");

        /// <summary>Raised each time the queue runs dry (MessageQueue.IdleHandler).</summary>
        public static event Action Idle;

        /// <summary>The calling thread becomes the main thread of the app in the given assembly.</summary>
        public static void Attach(Assembly app)
        {
            MainThread = Thread.CurrentThread;
            MainThread.Name = "main";
            // The phone's language and region (DEVICE_LOCALE, default en-US) is the main thread's culture.
            MainThread.CurrentCulture = MainThread.CurrentUICulture = new System.Globalization.CultureInfo(Environment.GetEnvironmentVariable("DEVICE_LOCALE") ?? "en-US");
            App = app;
            SynchronizationContext.SetSynchronizationContext(new MainThreadContext());
            Application.Context = new Application();
            Runtime.ResourceIdManager.UpdateIdValues();
            // As on Android, the app's Personal folder is its files folder (.NET finds it through XDG_DOCUMENTS_DIR).
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", Directory.CreateDirectory(Path.Combine(DataDir, "files")).FullName);
        }

        public static void Post(Action action, long delayMillis = 0)
        {
            lock (_lock)
            {
                _queue.Add((DateTime.UtcNow.AddMilliseconds(delayMillis), action));
                Monitor.PulseAll(_lock);
            }
        }

        static bool HasDue => _queue.Any(m => m.Due <= DateTime.UtcNow);

        /// <summary>Runs the message that is due first; false when none is due.</summary>
        static bool RunOne()
        {
            Action action;
            lock (_lock)
            {
                int next = -1;
                for (int i = 0; i < _queue.Count; i++)
                    if (_queue[i].Due <= DateTime.UtcNow && (next < 0 || _queue[i].Due < _queue[next].Due))
                        next = i;
                if (next < 0)
                    return false;
                action = _queue[next].Action;
                _queue.RemoveAt(next);
            }
            action();
            return true;
        }

        /// <summary>Runs every due message, then the idle handlers, until nothing is due.</summary>
        public static void RunPending()
        {
            do
            {
                while (RunOne()) { }
                Traverse();
                Idle?.Invoke();
            }
            while (HasDueLocked());
        }

        static bool HasDueLocked() { lock (_lock) return HasDue; }

        public static bool IsIdle { get { lock (_lock) return _background == 0 && !HasDue && PoolIdle; } }

        /// <summary>No work that the app handed to the thread pool (a task's continuation) is queued or running.</summary>
        static bool PoolIdle
        {
            get
            {
                ThreadPool.GetMaxThreads(out var max, out _);
                ThreadPool.GetAvailableThreads(out var free, out _);
                return ThreadPool.PendingWorkItemCount == 0 && free == max;
            }
        }

        /// <summary>Blocks until a message is due or background work ends, at most the given time.</summary>
        public static void Sleep(int millis)
        {
            lock (_lock)
            {
                if (HasDue)
                    return;
                if (_queue.Count > 0)
                    millis = Math.Max(1, Math.Min(millis, (int)(_queue.Min(m => m.Due) - DateTime.UtcNow).TotalMilliseconds + 1));
                Monitor.Wait(_lock, millis);
            }
        }

        /// <summary>Makes every delayed message due now, so pending timers fire once.</summary>
        public static void ExpireDelays()
        {
            lock (_lock)
                for (int i = 0; i < _queue.Count; i++)
                    _queue[i] = (DateTime.UtcNow, _queue[i].Action);
        }

        /// <summary>Runs work on a worker thread; the device waits for it while it runs.</summary>
        public static void RunInBackground(Action work)
        {
            lock (_lock)
                _background++;
            new Thread(() =>
            {
                try { work(); }
                catch (Exception e) { Crash(e); }
                finally
                {
                    lock (_lock) { _background--; Monitor.PulseAll(_lock); }
                }
            }) { IsBackground = true, Name = "worker" }.Start();
        }

        /// <summary>An uncaught exception ends the app's process, as on a phone.</summary>
        public static void Crash(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null)
                e = e.InnerException;
            Console.Out.WriteLine($"FATAL EXCEPTION: {Thread.CurrentThread.Name ?? "worker"}: {e.GetType().FullName}: {e.Message}");
            Console.Error.WriteLine(e);
            Console.Out.Flush();
            Environment.Exit(1);
        }

        /// <summary>The app and the assemblies it references, the framework's left out: where its classes and resource designers are.</summary>
        public static IEnumerable<Assembly> AppAssemblies
        {
            get
            {
                var found = new List<Assembly> { App };
                for (int i = 0; i < found.Count; i++)
                    foreach (var name in found[i].GetReferencedAssemblies())
                        if (!name.Name.StartsWith("System") && !name.Name.StartsWith("Microsoft") && name.Name != "netstandard" && name.Name != "mscorlib"
                            && !found.Any(a => a.GetName().Name == name.Name))
                            found.Add(Assembly.Load(name));
                return found;
            }
        }

        public static void StartActivity(Intent intent) => StartActivity(intent, null, -1);

        /// <summary>Starts the activity the intent names on top, for a result to the caller when a request code is given.
        /// An intent for another app (no activity named) is printed as what the phone would open.</summary>
        internal static void StartActivity(Intent intent, Activity caller, int requestCode) => Post(() =>
        {
            if (intent.Component == null)
            {
                Outside.Open(intent);
                return;
            }
            if (intent.Flags.HasFlag(ActivityFlags.ClearTop))
            {
                int index = Activities.FindLastIndex(a => a.GetType() == intent.Component);
                if (index >= 0)
                    foreach (var above in Activities.Skip(index).Reverse().ToList())
                        Destroy(above);
            }
            var previous = Top;
            previous?.OnPause();
            var activity = (Activity)Activator.CreateInstance(intent.Component, true);
            activity.Intent = intent;
            if (requestCode >= 0)
                activity.Caller = (caller, requestCode);
            Activities.Add(activity);
            activity.OnCreate(null);
            activity.OnStart();
            activity.OnResume();
            activity.InvalidateOptionsMenu();
            if (previous == null)
                return;
            previous.OnStop();
            previous.OnSaveInstanceState(new Bundle());
            // An activity marked NoHistory leaves the stack once the user has gone on from it.
            if (previous.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
                Destroy(previous);
        });

        /// <summary>The activity goes; the one below it gets its result, if it asked for one, and comes back on top.</summary>
        public static void Finish(Activity activity) => Post(() =>
        {
            if (!Activities.Contains(activity))
                return;
            bool top = activity == Top;
            Destroy(activity);
            var (caller, requestCode) = activity.Caller;
            if (caller != null && Activities.Contains(caller))
                caller.OnActivityResult(requestCode, activity.ResultCode, activity.ResultData);
            if (top)
            {
                Top?.OnStart();
                Top?.OnResume();
            }
        });

        static void Destroy(Activity activity)
        {
            if (activity == Top)
                activity.OnPause();
            activity.OnStop();
            activity.OnDestroy();
            Activities.Remove(activity);
            Dialogs.RemoveAll(d => d.Context == activity);
        }

        /// <summary>Lays out what is shown (the top activity's window and the dialogs), as each frame does: lists get their items from their adapters.</summary>
        static void Traverse()
        {
            Top?.Window.DecorView?.Layout(0, 0, 1080, 1920);
            foreach (var dialog in Dialogs.ToList())
                dialog.Window.DecorView?.Layout(0, 0, 1080, 1920);
        }

        /// <summary>Starts a service named by the intent, or the app's service whose intent filter takes its action.</summary>
        public static void StartService(Intent intent) => Post(() =>
        {
            var type = intent.Component ?? App.GetTypes().FirstOrDefault(t => typeof(Service).IsAssignableFrom(t)
                && t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(intent.Action)));
            if (type == null)
                return;
            if (!_services.TryGetValue(type, out var service))
                _services[type] = service = (Service)Activator.CreateInstance(type, true);
            service.OnStartCommand(intent);
        });

        class MainThreadContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => ActivityThread.Post(() => d(state));
        }
    }
}

namespace Android.App
{
    /// <summary>The apps outside this one: what an intent for them would open, printed as one line.</summary>
    static class Outside
    {
        public static void Open(Intent intent)
        {
            intent = intent.Target ?? intent;
            var uri = new System.Uri(intent.Data?.ToString() ?? "");
            switch (uri.Scheme.ToLowerInvariant())
            {
                case "tel":
                    Print("dialer", System.Uri.UnescapeDataString(uri.AbsoluteUri.Substring(4)).Trim());
                    break;
                case "mailto":
                    Print("email", uri.AbsoluteUri);
                    break;
                case "geo":
                    Print("map", uri.AbsoluteUri);
                    break;
                case "market":
                    Print("store", uri.AbsoluteUri);
                    break;
                default:
                    var host = uri.Host.ToLowerInvariant();
                    Print(host == "maps.google.com" ? "map" : host == "play.google.com" ? "store" : "browser", uri.AbsoluteUri);
                    break;
            }
        }

        static void Print(string kind, string target) => Console.WriteLine("OPEN " + kind + " " + target);
    }
}

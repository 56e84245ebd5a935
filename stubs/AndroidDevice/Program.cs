// The stand-in phone. It runs an app on the stand-in Android API: the assembly the setting DEVICE_APP names (beside
// this program; default Magnet.Mobile.Droid, the Android head; Magnet.Mobile.Droid.TorviRa is the TorviRa brand app of
// the native version). It starts the activity marked MainLauncher, the app's own before those of the assemblies it
// references (or the activity named as the first argument, e.g. SplashScreen), then reads commands from standard
// input, one a line, and prints the screen after each:
//   screen | tap NAME | hold NAME | type NAME TEXT | enter NAME | pick NAME INDEX | back | wait | scan TEXT | push TEXT | quit
// NAME is an element's x:Name (a native view's id name), its visible text or an image's source; in `type` and `pick` a
// NAME with spaces goes in quotes; `type`, `enter` (the keyboard's enter/search key) and `pick` also take the label of a
// row for the entry or picker in it. `type MAP lat,lon` drags a map until its centre is there; `hold` is a long press.
// `wait` runs the app's posted work until it is idle, waiting for work in flight (HTTP, the thread pool's) up to 30 s, lets the
// pending timers fire once and runs again until idle. In a terminal the phone also keeps running between
// commands and prints the screen when it changes. Settings: the DEVICE_* environment variables.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;

var app = Assembly.Load(Environment.GetEnvironmentVariable("DEVICE_APP") ?? "Magnet.Mobile.Droid");
ActivityThread.Attach(app);
Android.Webkit.WebView.Engine = (view, url) => AndroidDevice.Browser.Of(view).Load(url);
var launcher = ActivityThread.AppAssemblies.SelectMany(a => a.GetTypes()).First(t => args.Length > 0 ? t.Name == args[0] || t.FullName == args[0]
    : t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
var screen = new AndroidDevice.Screen();
var input = new BlockingCollection<string>();
new Thread(() =>
{
    for (string line; (line = Console.ReadLine()) != null;)
        input.Add(line);
    input.CompleteAdding();
}) { IsBackground = true }.Start();

const string Help = "commands: screen, tap NAME, hold NAME, type NAME TEXT, enter NAME, pick NAME INDEX, back, wait, scan TEXT, push TEXT, quit";
if (!Console.IsInputRedirected)
    Console.WriteLine(Help);
ActivityThread.Idle += () =>
{
    if (ActivityThread.Top is Xamarin.Forms.Platform.Android.FormsAppCompatActivity forms && forms.ShownPages().LastOrDefault() is { } page)
        AndroidDevice.Browser.Attach(page);
};
try
{
    ActivityThread.StartActivity(new Intent(Application.Context, launcher));
    ActivityThread.RunPending();
    screen.Print();
    while (true)
    {
        string line;
        while (!input.TryTake(out line, 50))
        {
            if (input.IsCompleted)
                return 0;
            if (!Console.IsInputRedirected)
            {
                ActivityThread.RunPending();
                screen.PrintIfChanged();
            }
        }
        line = line.Trim();
        var command = line.Split(' ')[0];
        var rest = line.Substring(command.Length).Trim();
        switch (command)
        {
            case "":
            case "screen":
                break;
            case "tap":
                screen.Tap(rest.Trim('"'));
                break;
            case "hold":
                screen.Hold(rest.Trim('"'));
                break;
            case "type":
                int end = rest.StartsWith('"') ? rest.IndexOf('"', 1) : rest.IndexOf(' ');
                if (end < 0)
                    end = rest.Length;
                screen.Type(rest.Substring(0, end).Trim('"'), rest.Substring(Math.Min(rest.Length, end + 1)).Trim());
                break;
            case "enter":
                screen.Enter(rest.Trim('"'));
                break;
            case "pick":
                var space = rest.LastIndexOf(' ');
                if (space > 0 && int.TryParse(rest.Substring(space + 1), out var index))
                    screen.Pick(rest.Substring(0, space).Trim().Trim('"'), index);
                else
                    Console.WriteLine("? pick NAME INDEX");
                break;
            case "back":
                screen.Back();
                break;
            case "wait":
                Settle();
                ActivityThread.ExpireDelays();
                Settle();
                break;
            case "scan":
                screen.Scan(rest);
                Settle();
                break;
            case "push":
                ActivityThread.StartService(new Intent("com.google.android.c2dm.intent.RECEIVE")
                    .PutExtra("from", "/topics/global").PutExtra("message", rest));
                Settle();
                break;
            case "quit":
                return 0;
            default:
                Console.WriteLine("? " + Help);
                break;
        }
        ActivityThread.RunPending();
        screen.Print();
    }
}
catch (Exception e)
{
    ActivityThread.Crash(e);
    return 1;
}

// Runs posted work until the app is idle, waiting at most 30 s for work in flight. Work handed to the thread pool
// (such as a task's continuation, which then posts to the main thread) is in flight until the pool has been quiet
// for a moment.
static void Settle()
{
    var deadline = DateTime.UtcNow.AddSeconds(30);
    long done = -1;
    ActivityThread.RunPending();
    while (!(ActivityThread.IsIdle && ThreadPool.CompletedWorkItemCount == done) && DateTime.UtcNow < deadline)
    {
        done = ThreadPool.CompletedWorkItemCount;
        ActivityThread.Sleep(ActivityThread.IsIdle ? 10 : 50);
        ActivityThread.RunPending();
    }
}

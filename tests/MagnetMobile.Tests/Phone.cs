using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Magnet.Mobile.Tests
{
    /// <summary>
    /// Runs the program as stubs/run-android does: the backend stand-in on a free loopback port, and the
    /// stand-in phone with the app (started at MainActivity) fed a script of commands.
    /// </summary>
    public sealed class Backend : IDisposable
    {
        static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../.."));
        Process _server;
        public int Port { get; }

        public Backend(bool start = true)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            if (start)
                Start();
        }

        public void Start()
        {
            _server = Start("stubs/OrderingServer/bin/Debug/net10.0/OrderingServer.dll", $"--urls http://127.0.0.1:{Port}", null);
            for (var i = 0; ; i++)
            {
                try { using (new TcpClient("127.0.0.1", Port)) break; }
                catch (SocketException) when (i < 200 && !_server.HasExited) { Thread.Sleep(50); }
            }
        }

        /// <summary>Runs the phone with the commands (then quit); the phone's data folder is kept in data when given.</summary>
        public Transcript Phone(string data, IDictionary<string, string> settings, params string[] commands)
        {
            using var phone = Open(data, settings);
            foreach (var command in commands)
                phone.Send(command);
            return phone.Quit();
        }

        public Transcript Phone(params string[] commands) => Phone(null, null, commands);

        /// <summary>Starts the phone, to be fed commands one by one.</summary>
        /// <summary>Starts the phone with the activity named (the first launcher when none is).</summary>
        public PhoneSession Open(string data = null, IDictionary<string, string> settings = null, string activity = "")
        {
            var env = new Dictionary<string, string>(settings ?? new Dictionary<string, string>())
            {
                ["DEVICE_DATA"] = data ?? Directory.CreateTempSubdirectory("device").FullName,
            };
            if (!env.ContainsKey("DEVICE_HOSTS"))
                env["DEVICE_HOSTS"] = string.Join(",", new[] { "api.ordering-service.example", "api.shop.example", "api.stage.shop.example" }
                    .Select(h => $"{h}=http://127.0.0.1:{Port}"));
            return new PhoneSession(Start("stubs/AndroidDevice/bin/Debug/net10.0/AndroidDevice.dll", activity, env));
        }

        static Process Start(string dll, string arguments, IDictionary<string, string> env)
        {
            var info = new ProcessStartInfo("dotnet", $"\"{Path.Combine(Root, dll)}\" {arguments}")
            {
                RedirectStandardInput = env != null,
                RedirectStandardOutput = env != null,
                UseShellExecute = false,
                WorkingDirectory = Root,
            };
            foreach (var pair in env ?? new Dictionary<string, string>())
                info.Environment[pair.Key] = pair.Value;
            return Process.Start(info);
        }

        public void Dispose()
        {
            _server?.Kill(true);
            _server?.Dispose();
        }
    }

    public sealed class PhoneSession : IDisposable
    {
        readonly Process _phone;
        readonly System.Text.StringBuilder _output = new System.Text.StringBuilder();

        public PhoneSession(Process phone)
        {
            _phone = phone;
            _phone.OutputDataReceived += (s, e) => { lock (_output) _output.Append(e.Data).Append('\n'); };
            _phone.BeginOutputReadLine();
        }

        public void Send(string command) => _phone.StandardInput.WriteLine(command);

        /// <summary>Waits until the phone has printed the text.</summary>
        public bool WaitFor(string text, int milliseconds = 30_000)
        {
            var watch = Stopwatch.StartNew();
            while (!Printed.Contains(text) && watch.ElapsedMilliseconds < milliseconds)
                Thread.Sleep(50);
            return Printed.Contains(text);
        }

        string Printed { get { lock (_output) return _output.ToString(); } }

        public Transcript Quit()
        {
            Send("quit");
            _phone.StandardInput.Close();
            if (!_phone.WaitForExit(120_000))
                _phone.Kill(true);
            _phone.WaitForExit();
            return new Transcript(Printed);
        }

        public void Dispose()
        {
            if (!_phone.HasExited)
                _phone.Kill(true);
            _phone.Dispose();
        }
    }

    /// <summary>What the phone printed: one screen after the start and one after each command.</summary>
    public sealed class Transcript
    {
        public string Output { get; }
        public IReadOnlyList<string> Screens { get; }
        public string Last => Screens[Screens.Count - 1];

        public Transcript(string output)
        {
            Output = output;
            Screens = ("\n" + output).Split("\n== ").Skip(1).Select(s => "== " + s).ToList();
        }

        public override string ToString() => Output;
    }

    /// <summary>A phone's commands, written in steps; each step tells the index of the screen after it.</summary>
    public class PhoneScript
    {
        protected readonly List<string> Commands = new List<string>();

        public int Do(params string[] commands)
        {
            Commands.AddRange(commands);
            return Commands.Count;
        }

        public Transcript Run(Backend backend, Dictionary<string, string> settings = null) => backend.Phone(null, settings, Commands.ToArray());
    }
}

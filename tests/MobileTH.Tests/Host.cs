/*
 * Test harness around the app. Start runs the app in this process on the device folder named by
 * ANDROID_DEVICE_DIR, closes popups and dialogs left by earlier tests, and records how much output
 * and how many intents already exist, so Shown and Intents report only what came after. Other
 * helpers send bridge commands, poll with Until, find dialogs and popups, press buttons, or Run
 * the app as a child process. Server plays the portal on a free loopback port. Because all of this
 * is shared static state, the assembly turns off parallel test runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Webkit;
using Android.Widget;
using MobileTH.Droid;
using MobileTH.Droid.Pages;
using Xunit;
using Device = Android.OS.Device;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MobileTH.Tests
{
    /// <summary>Plays the host as examples/Start does: one device folder and one app start a test.</summary>
    static class Host
    {
        /// <summary>
        /// Counts of device lines and started intents at the last Start; Shown and Intents skip
        /// that many.
        /// </summary>
        static int lineMark, intentMark;

        /// <summary>
        /// Null until the first Start sets the variable.
        /// </summary>
        public static string Dir => Environment.GetEnvironmentVariable("ANDROID_DEVICE_DIR");

        /// <summary>What the device showed, and the implicit intents it started, since the last start.</summary>
        public static IEnumerable<string> Shown => Device.Lines.Skip(lineMark);
        public static IEnumerable<(Intent Intent, int? RequestCode)> Intents => Device.StartedIntents.Skip(intentMark);

        public static MainActivity Start(string page = null, bool newDevice = true)
        {
            // Each start gets a fresh temp folder by default; newDevice false keeps the last
            // folder, so data stored there survive a restart.
            if (newDevice)
                Environment.SetEnvironmentVariable("ANDROID_DEVICE_DIR", Directory.CreateTempSubdirectory().FullName);
            Environment.SetEnvironmentVariable("ANDROID_INSTALLED_PACKAGES", null);
            // Showing returns a copy, so Dismiss can remove each popup while the loop runs.
            foreach (var popup in PopupWindow.Showing)
                popup.Dismiss();
            foreach (var dialog in AlertDialog.Showing)
                dialog.Dismiss();
            (lineMark, intentMark) = (Device.Lines.Length, Device.StartedIntents.Length);

            // The app is built with a zero handle and no ownership transfer, and OnCreate is run
            // by hand before the activity is started.
            var app = new App(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
            app.OnCreate();
            var intent = new Intent(app, typeof(MainActivity));
            if (page != null)
                intent.PutExtra("page", page);
            app.StartActivity(intent);
            return MainActivity.Activity;
        }

        public static WebView WebView(this MainActivity activity) => activity.FindViewById<WebView>(Resource.Id.MainWebView);

        /// <summary>
        /// Calls the method the app exports as notify on its interface named external, as the
        /// page's script would.
        /// </summary>
        public static void Notify(this MainActivity activity, string json) => activity.WebView().CallInterface("external", "notify", json);

        /// <summary>Waits up to ten seconds for a value that is not null or false.</summary>
        public static T Until<T>(Func<T> value)
        {
            // Polls every 20 ms for up to ten seconds; for example, Until(() => false) throws
            // after about 500 tries.
            for (var watch = Stopwatch.StartNew(); watch.Elapsed < TimeSpan.FromSeconds(10); Thread.Sleep(20))
            {
                var result = value();
                // The default is null for references, false for bool and (null, null) for an
                // intent tuple, so each of these counts as not ready yet.
                if (!EqualityComparer<T>.Default.Equals(result, default))
                    return result;
            }
            throw new TimeoutException("waited in vain");
        }

        /// <summary>
        /// LastOrDefault picks the newest dialog whose message contains the text.
        /// </summary>
        public static AlertDialog Dialog(string text) => Until(() => AlertDialog.Showing.LastOrDefault(d => d.Message.Contains(text)));

        /// <summary>The popups showing over the activity started last.</summary>
        public static IEnumerable<PopupWindow> Popups => PopupWindow.Showing.Where(p => p.ContentView.Context == MainActivity.Activity);

        public static PopupWindow Popup(string text) => Until(() => Popups.LastOrDefault(p => p.Text.Contains(text)));

        /// <summary>
        /// The enum value is cast to the int button id that GetButton expects.
        /// </summary>
        public static void Press(this AlertDialog dialog, DialogButtonType button) => dialog.GetButton((int)button).PerformClick();

        /// <summary>Runs examples/Start on a new device with the lines as input, and waits for the app to end the process.</summary>
        public static (string Output, string Dir) Run(params string[] lines)
        {
            var dir = Directory.CreateTempSubdirectory().FullName;
            // Start.dll is taken from this test output folder and run under dotnet, with standard
            // input and output redirected.
            var info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Start.dll")) { RedirectStandardInput = true, RedirectStandardOutput = true };
            info.Environment["ANDROID_DEVICE_DIR"] = dir;
            using var process = Process.Start(info);
            // Reading the output starts before any input is written, so a full output pipe cannot
            // stall the child while the test waits.
            var output = process.StandardOutput.ReadToEndAsync();
            foreach (var line in lines)
                process.StandardInput.WriteLine(line);
            process.StandardInput.Flush();
            // After a minute the child is killed and the test fails; a clean end also needs exit
            // code 0.
            if (!process.WaitForExit(60000))
            {
                process.Kill();
                Assert.Fail("the app did not end the process");
            }
            Assert.Equal(0, process.ExitCode);
            return (output.Result, dir);
        }
    }

    /// <summary>The portal on 127.0.0.1: answers every request with one status and body, and keeps what it was sent.</summary>
    sealed class Server : IDisposable
    {
        readonly HttpListener listener = new HttpListener();

        public Server(int status, byte[] body)
        {
            // Binding to port 0 lets the system pick a free port, which is then released and
            // handed to HttpListener.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            listener.Prefixes.Add(Url);
            listener.Start();
            Task.Run(async () =>
            {
                // Every request gets the same status and body, and its Authorization header and
                // body text are kept in arrival order.
                while (listener.IsListening)
                {
                    var context = await listener.GetContextAsync();
                    using (var reader = new StreamReader(context.Request.InputStream))
                        Requests.Add((context.Request.Headers["Authorization"], await reader.ReadToEndAsync()));
                    context.Response.StatusCode = status;
                    await context.Response.OutputStream.WriteAsync(body);
                    context.Response.Close();
                }
            });
        }

        public string Url { get; }
        public List<(string Authorization, string Body)> Requests { get; } = new List<(string, string)>();

        public void Dispose() => listener.Close();
    }
}

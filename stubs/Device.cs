// Stand-in of the Android device: its storage folder, its screen log and the intents it started.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content;

namespace Android.OS
{
    public static class Device
    {
        static readonly List<string> lines = new List<string>();
        static readonly List<(Intent Intent, int? RequestCode)> started = new List<(Intent, int?)>();

        /// <summary>The storage root: ANDROID_DEVICE_DIR, or a folder under the system temp dir.</summary>
        public static string Dir => System.Environment.GetEnvironmentVariable("ANDROID_DEVICE_DIR") ?? Path.Combine(Path.GetTempPath(), "android-device");

        public static string[] InstalledPackages => (System.Environment.GetEnvironmentVariable("ANDROID_INSTALLED_PACKAGES") ?? "").Split(',', System.StringSplitOptions.RemoveEmptyEntries | System.StringSplitOptions.TrimEntries);

        /// <summary>Every line the screen log printed.</summary>
        public static string[] Lines { get { lock (lines) return lines.ToArray(); } }

        /// <summary>Implicit intents started, with the request code of those started for a result.</summary>
        public static (Intent Intent, int? RequestCode)[] StartedIntents { get { lock (started) return started.ToArray(); } }

        internal static string Folder(string name) => Directory.CreateDirectory(Path.Combine(Dir, name)).FullName;

        internal static void Show(string line)
        {
            lock (lines) lines.Add(line);
            System.Console.WriteLine(line);
        }

        internal static void Start(Intent intent, int? requestCode)
        {
            lock (started) started.Add((intent, requestCode));
            Show("intent started: " + intent + (requestCode == null ? "" : " for result " + requestCode));
        }
    }
}

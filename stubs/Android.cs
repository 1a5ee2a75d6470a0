// Stand-in of the small parts of the Android host: runtime, OS, URIs, graphics, text and media store.
using System;
using System.IO;
using System.Linq;
using Android.Content;

namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0
    }

    /// <summary>Marks an int parameter bound as an enum; no effect here.</summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public class GeneratedEnumAttribute : Attribute
    {
    }

    public static class ResourceIdManager
    {
        /// <summary>The host renumbers library resources here; this app's numbers are final, so nothing to do.</summary>
        public static void UpdateIdValues() { }
    }
}

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string Camera = "android.permission.CAMERA";
        }
    }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        internal readonly System.Collections.Generic.Dictionary<string, object> Values = new System.Collections.Generic.Dictionary<string, object>();

        public object Get(string key) => Values.TryGetValue(key, out var value) ? value : null;

        public string GetString(string key) => Get(key) as string;
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// Always "33" in this stub, whereas a device reports its own API level here.
            /// </summary>
            public static string Sdk => "33";
        }
    }

    public static class Process
    {
        public static int MyPid() => System.Environment.ProcessId;

        /// <summary>
        /// The pid is ignored and this whole process exits with code 0, while Android kills only
        /// the process with that pid.
        /// </summary>
        public static void KillProcess(int pid)
        {
            Device.Show("process ended");
            System.Environment.Exit(0);
        }
    }

    public static class Environment
    {
        public const string DirectoryDownloads = "Download";
        public const string DirectoryPictures = "Pictures";

        /// <summary>
        /// The folder is created on the spot under Device.Dir, while Android returns the path
        /// without making sure it exists.
        /// </summary>
        public static Java.IO.File GetExternalStoragePublicDirectory(string type) => new Java.IO.File(Device.Folder(type));
    }

    [Flags]
    public enum WakeLockFlags
    {
        ScreenDim = 6,
        AcquireCausesWakeup = 268435456
    }

    public class PowerManager : Java.Lang.Object
    {
        /// <summary>
        /// Both the flags and the tag are ignored.
        /// </summary>
        public WakeLock NewWakeLock(WakeLockFlags levelAndFlags, string tag) => new WakeLock();

        public class WakeLock : Java.Lang.Object
        {
            /// <summary>
            /// This only logs the acquire, and logs the release after the timeout; unlike Android,
            /// it never wakes or holds the screen.
            /// </summary>
            public void Acquire(long timeout)
            {
                Device.Show("screen woken: wake lock acquired for " + timeout + " ms");
                System.Threading.Tasks.Task.Delay(TimeSpan.FromMilliseconds(timeout)).ContinueWith(t => Device.Show("screen woken: wake lock released"));
            }
        }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string uri;

        Uri(string uri) { this.uri = uri; }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.AbsolutePath);

        public override string ToString() => uri;
    }
}

namespace Android.Net.Http
{
    public class SslError : Java.Lang.Object
    {
    }
}

namespace Android.Graphics
{
    public class Bitmap : Java.Lang.Object
    {
    }

    public struct Color
    {
        readonly int rgb;

        Color(int rgb) { this.rgb = rgb; }

        /// <summary>
        /// Only hex strings parse here, so a color name such as "red", which Android accepts,
        /// throws a FormatException.
        /// </summary>
        public static Color ParseColor(string colorString) => new Color(Convert.ToInt32(colorString.TrimStart('#'), 16));

        public override string ToString() => "#" + rgb.ToString("x6");
    }

    public class Point : Java.Lang.Object
    {
        public int X;
        public int Y;
    }
}

namespace Android.Text
{
    public enum InputTypes
    {
        ClassText = 1
    }
}

namespace Android.Provider
{
    public static class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";
    }
}

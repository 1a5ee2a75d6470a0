// Stand-in of Android.Content and Android.Content.PM: contexts, intents, broadcasts, preferences and packages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public const string LayoutInflaterService = "layout_inflater";
        public const string NotificationService = "notification";
        public const string PowerService = "power";

        static readonly NotificationManager notificationManager = new NotificationManager();
        static readonly PowerManager powerManager = new PowerManager();

        public Context ApplicationContext => Application.Context;
        public PackageManager PackageManager { get; } = new PackageManager();
        public string PackageName => PackageManager.Package;

        public Java.Lang.Object GetSystemService(string name) => name switch
        {
            LayoutInflaterService => new LayoutInflater(this),
            NotificationService => notificationManager,
            PowerService => powerManager,
            _ => null
        };

        /// <summary>
        /// The mode is ignored, and each call reads the file into a new object, whereas Android
        /// hands out one shared instance per name.
        /// </summary>
        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => new SharedPreferences(Path.Combine(Device.Folder("shared_prefs"), name + ".xml"));

        public Java.IO.File GetExternalFilesDir(string type) => new Java.IO.File(Device.Folder(Path.Combine("files", type ?? "")));

        /// <summary>An explicit intent creates its activity and runs its OnCreate; an implicit one is recorded.</summary>
        public void StartActivity(Intent intent)
        {
            // An implicit intent never reaches an activity here and never throws
            // ActivityNotFoundException, which a device throws when no activity matches.
            if (intent.Component == null)
            {
                Device.Start(intent, null);
                return;
            }
            Device.Show("activity started: " + intent);
            ((Activity)Activator.CreateInstance(intent.Component)).Create(intent);
        }

        /// <summary>Calls each receiver of the app whose intent filter names the intent's action.</summary>
        public void SendBroadcast(Intent intent)
        {
            // Receivers run synchronously on the calling thread, and only the action is matched,
            // while Android delivers broadcasts asynchronously on the main thread and also matches
            // categories and data.
            foreach (var type in Application.Context.GetType().Assembly.GetTypes().Where(t => typeof(BroadcastReceiver).IsAssignableFrom(t)
                && t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(intent.Action))))
            {
                ((BroadcastReceiver)Activator.CreateInstance(type)).OnReceive(this, intent);
            }
        }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionUninstallPackage = "android.intent.action.UNINSTALL_PACKAGE";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string CategoryOpenable = "android.intent.category.OPENABLE";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraMimeTypes = "android.intent.extra.MIME_TYPES";
        public const string ExtraAllowMultiple = "android.intent.extra.ALLOW_MULTIPLE";
        public const string ExtraInitialIntents = "android.intent.extra.INITIAL_INTENTS";

        readonly Bundle extras = new Bundle();

        public Intent(string action) { Action = action; }

        public Intent(string action, Android.Net.Uri uri) : this(action) { Data = uri; }

        public Intent(Context packageContext, System.Type type)
        {
            ArgumentNullException.ThrowIfNull(packageContext);
            Component = type;
        }

        public string Action { get; }
        public System.Type Component { get; }
        public Android.Net.Uri Data { get; private set; }
        public string Type { get; private set; }
        public ClipData ClipData { get; set; }
        public Bundle Extras => extras.Values.Count == 0 ? null : extras;

        /// <summary>
        /// The title is dropped, whereas Android stores it as the chooser's EXTRA_TITLE.
        /// </summary>
        public static Intent CreateChooser(Intent target, string title) => new Intent(ActionChooser).PutExtra(ExtraIntent, target);

        public Intent PutExtra(string name, object value)
        {
            extras.Values[name] = value;
            return this;
        }

        public void SetData(Android.Net.Uri data) => Data = data;
        public void SetType(string type) => Type = type;
        public void SetDataAndType(Android.Net.Uri data, string type) => (Data, Type) = (data, type);
        /// <summary>
        /// The flags are ignored rather than stored on the intent.
        /// </summary>
        public void AddFlags(ActivityFlags flags) { }
        /// <summary>
        /// The category is ignored rather than stored, so it never shows in ToString.
        /// </summary>
        public void AddCategory(string category) { }

        public override string ToString() => string.Join(" ", new object[] { Action ?? Component?.Name, Data, Type }.Where(x => x != null)
            .Concat(extras.Values.Select(e => e.Key + "=" + (e.Value is Array list ? string.Join(",", list.Cast<object>()) : e.Value))));
    }

    public class ClipData : Java.Lang.Object
    {
        readonly Item[] items;

        public ClipData(params Android.Net.Uri[] uris) { items = uris.Select(uri => new Item { Uri = uri }).ToArray(); }

        public int ItemCount => items.Length;

        public Item GetItemAt(int index) => items[index];

        public class Item : Java.Lang.Object
        {
            public Android.Net.Uri Uri { get; internal set; }
        }
    }

    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 1
    }

    public enum FileCreationMode
    {
        Private = 0
    }

    public enum DialogButtonType
    {
        Positive = -1,
        Negative = -2
    }

    public class DialogClickEventArgs : EventArgs
    {
    }

    public class ActivityNotFoundException : Java.Lang.Exception
    {
    }

    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);

        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);

        bool Commit();
    }

    /// <summary>One XML file of string values, as the device keeps them under shared_prefs/.</summary>
    class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
    {
        readonly string path;
        readonly Dictionary<string, string> values;

        public SharedPreferences(string path)
        {
            this.path = path;
            values = File.Exists(path) ? XElement.Load(path).Elements("string").ToDictionary(e => (string)e.Attribute("name"), e => e.Value) : new Dictionary<string, string>();
        }

        public string GetString(string key, string defValue) => values.TryGetValue(key, out var value) ? value : defValue;

        /// <summary>
        /// The editor is this same object, so PutString changes what GetString returns before
        /// Commit, unlike Android, where edits show only after commit or apply.
        /// </summary>
        public ISharedPreferencesEditor Edit() => this;

        public ISharedPreferencesEditor PutString(string key, string value)
        {
            if (value == null)
                values.Remove(key);
            else
                values[key] = value;
            return this;
        }

        public bool Commit()
        {
            // The file is written synchronously and true is returned; a failed write throws here,
            // while Android's commit returns false.
            new XElement("map", values.Select(v => new XElement("string", new XAttribute("name", v.Key), v.Value))).Save(path);
            return true;
        }
    }
}

namespace Android.Content.PM
{
    /// <summary>Knows this app from the AndroidManifest.xml in the output folder, and the packages in ANDROID_INSTALLED_PACKAGES.</summary>
    public class PackageManager : Java.Lang.Object
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

        static XElement Manifest => XElement.Load(Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml"));

        internal static string Package => (string)Manifest.Attribute("package");

        /// <summary>
        /// The package name is ignored, and this app's info is always returned, where Android
        /// throws NameNotFoundException for an unknown package.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) => new PackageInfo { PackageName = Package, VersionName = (string)Manifest.Attribute(android + "versionName") };

        public IList<ApplicationInfo> GetInstalledApplications(PackageInfoFlags flags) => Device.InstalledPackages.Prepend(Package).Select(p => new ApplicationInfo { PackageName = p }).ToList();
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; internal set; }
        public string VersionName { get; internal set; }
    }

    public class ApplicationInfo : Java.Lang.Object
    {
        public string PackageName { get; internal set; }
    }

    public enum PackageInfoFlags
    {
        Activities = 1
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }

    public enum ScreenOrientation
    {
        Portrait = 1
    }
}

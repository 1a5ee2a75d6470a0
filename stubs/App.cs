// Stand-in of Android.App: the application, activities, services, dialogs and notifications.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public class Application : Context
    {
        /// <summary>Constructing the application makes it the application context.</summary>
        public Application(IntPtr javaReference, JniHandleOwnership transfer) { Context = this; }

        public static Context Context { get; private set; }

        public virtual void OnCreate() { }
    }

    public class Activity : Context
    {
        View content;

        public Intent Intent { get; private set; }
        public WindowManager WindowManager { get; } = new WindowManager();

        /// <summary>
        /// Only OnCreate runs, with a null bundle, whereas a device goes on to call OnStart and
        /// OnResume.
        /// </summary>
        internal void Create(Intent intent)
        {
            Intent = intent;
            OnCreate(null);
        }

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        public void SetContentView(int layoutResID) => content = new LayoutInflater(this).Inflate(layoutResID, null, false);

        public T FindViewById<T>(int id) where T : View => content?.FindViewById<T>(id);

        /// <summary>Runs the action at once on the calling thread.</summary>
        public void RunOnUiThread(Action action) => action();

        /// <summary>A market: intent finds no activity unless the store app com.android.vending is installed.</summary>
        public void StartActivityForResult(Intent intent, int requestCode)
        {
            if (intent.Data?.ToString().StartsWith("market:") == true && !Device.InstalledPackages.Contains("com.android.vending"))
                throw new ActivityNotFoundException();
            // Nothing is launched, unlike on a device: the intent is only recorded, and a result
            // comes back only when SendActivityResult is called.
            Device.Start(intent, requestCode);
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }

        /// <summary>The host delivers the result of an activity started for a result.</summary>
        public void SendActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
    }

    public class Service : Context
    {
    }

    public enum Result
    {
        Canceled = 0,
        Ok = -1
    }

    public class AlertDialog : Java.Lang.Object
    {
        static readonly List<AlertDialog> showing = new List<AlertDialog>();

        readonly Dictionary<int, Button> buttons = new Dictionary<int, Button>();

        /// <summary>The dialogs showing, oldest first.</summary>
        public static AlertDialog[] Showing { get { lock (showing) return showing.ToArray(); } }

        public string Message { get; private set; }
        public View View { get; private set; }

        /// <summary>
        /// A button that was never set throws KeyNotFoundException here, while Android's GetButton
        /// returns null.
        /// </summary>
        public Button GetButton(int whichButton) => buttons[whichButton];

        public void Dismiss()
        {
            lock (showing) showing.Remove(this);
        }

        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            readonly AlertDialog dialog = new AlertDialog();

            public Builder(Context context) { this.context = context; }

            public Builder SetMessage(string message)
            {
                dialog.Message = message;
                return this;
            }

            public Builder SetView(View view)
            {
                dialog.View = view;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(DialogButtonType.Positive, text, handler);

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(DialogButtonType.Negative, text, handler);

            Builder SetButton(DialogButtonType which, string text, EventHandler<DialogClickEventArgs> handler)
            {
                var button = new Button(context) { Text = text };
                // With a null handler, a click throws here instead of just closing the dialog as
                // Android does.
                button.Click += (sender, e) =>
                {
                    handler(dialog, new DialogClickEventArgs());
                    dialog.Dismiss();
                };
                dialog.buttons[(int)which] = button;
                return this;
            }

            /// <summary>
            /// The flag is ignored.
            /// </summary>
            public Builder SetCancelable(bool cancelable) => this;

            public AlertDialog Show()
            {
                Device.Show("dialog shown: " + dialog.Message + string.Concat(dialog.buttons.OrderByDescending(b => b.Key).Select(b => " [" + b.Value.Text + "]")));
                lock (showing) showing.Add(dialog);
                return dialog;
            }
        }
    }

    public class Notification : Java.Lang.Object
    {
        public NotificationFlags Flags { get; set; }
        public PendingIntent ContentIntent { get; private set; }
        public string ContentTitle { get; private set; }
        public string ContentText { get; private set; }
        public NotificationDefaults Defaults { get; private set; }
        public int Icon { get; private set; }

        public class Builder : Java.Lang.Object
        {
            readonly Notification notification = new Notification();

            public Builder(Context context) { }

            public Builder SetContentIntent(PendingIntent intent) { notification.ContentIntent = intent; return this; }
            public Builder SetContentTitle(string title) { notification.ContentTitle = title; return this; }
            public Builder SetContentText(string text) { notification.ContentText = text; return this; }
            public Builder SetDefaults(NotificationDefaults defaults) { notification.Defaults = defaults; return this; }
            public Builder SetSmallIcon(int icon) { notification.Icon = icon; return this; }

            public Notification Build() => notification;
        }
    }

    [Flags]
    public enum NotificationFlags
    {
        AutoCancel = 16,
        HighPriority = 128
    }

    [Flags]
    public enum NotificationDefaults
    {
        Sound = 1
    }

    /// <summary>Keeps the newest notification of each id.</summary>
    public class NotificationManager : Java.Lang.Object
    {
        readonly Dictionary<int, Notification> posted = new Dictionary<int, Notification>();

        public Notification this[int id] { get { lock (posted) return posted.GetValueOrDefault(id); } }

        public void Notify(int id, Notification notification)
        {
            lock (posted) posted[id] = notification;
            Device.Show("notification posted: #" + id + " " + notification.ContentTitle + ": " + notification.ContentText);
        }
    }

    public class PendingIntent : Java.Lang.Object
    {
        readonly Context context;
        readonly Intent intent;

        PendingIntent(Context context, Intent intent) { (this.context, this.intent) = (context, intent); }

        /// <summary>
        /// The request code and the flags are ignored, so CancelCurrent has no effect here.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(context, intent);

        public void Send() => context.StartActivity(intent);
    }

    [Flags]
    public enum PendingIntentFlags
    {
        CancelCurrent = 268435456
    }

    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class)]
    public class ApplicationAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public bool Exported { get; set; }
        public string Theme { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ServiceAttribute : Attribute
    {
        public bool Exported { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class BroadcastReceiverAttribute : Attribute
    {
        public string Permission { get; set; }
        public bool Exported { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }

        public string[] Actions { get; }
        public string[] Categories { get; set; }
    }
}

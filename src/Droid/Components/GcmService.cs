/*
 * Receives push messages and keeps a Notification Hub registration in step with the device's GCM
 * registration. Push sets the static Tags, calls Initialize to build the static Hub, then calls
 * Register to start GCM registration. The OnRegistered callback later registers that id with Hub
 * under Tags. UnRegister removes the hub registration and clears both statics. OnMessage turns a
 * message whose configuration extra matches the app's into a notification that opens MainActivity
 * on the named page.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Gcm.Client;
using WindowsAzure.Messaging;
using Android.Runtime;
using MobileTH.Core.Components;
using Java.Net;
using MobileTH.Core.Models;
using MobileTH.Droid.Pages;

namespace MobileTH.Droid.Components
{
    [Service(Exported = true)]
    public class GcmService : GcmServiceBase
    {
        /// <summary>
        /// Read when OnRegistered fires, not when Register is called, so it must be set before
        /// registration completes; UnRegister resets it to null.
        /// </summary>
        public static string[] Tags { get; set; }

        private static NotificationHub Hub
        {
            get; set;
        }

        public static void Initialize(Context context, string hubName)
        {
            var cs = ConnectionString.CreateUsingSharedAccessKeyWithListenAccess(new Java.Net.URI("sb://hub-namespace.example/"), "<shared-access-key>");
            // Replaces any previous Hub without unregistering it; Push runs UnRegister before
            // calling this.
            Hub = new NotificationHub(hubName, cs, context);
        }

        public static void Register(Context context)
        {
            try
            {
                // Only starts registration; the resulting id arrives later through OnRegistered.
                GcmClient.Register(context, PushHandlerBroadcastReceiver.SenderIds);
            }
            catch(Java.Lang.Exception e)
            {
                // Java and .NET exceptions are caught separately and both go to ExceptionHandler,
                // so a failed registration does not propagate to the caller.
                ExceptionHandler.Handling(e);
            }
            catch (Exception exception)
            {
                ExceptionHandler.Handling(exception);
            }
        }

        public static void UnRegister(Context context)
        {
            // Without a Hub there is nothing to remove, so the call does nothing and Tags keep
            // their value.
            if (Hub == null)
                return;

            Hub.Unregister();
            Hub = null;

            Tags = null;
        }

        protected override void OnRegistered(Context context, string registrationId)
        {
            try
            {
                // The null-conditional skips hub registration if UnRegister cleared Hub before
                // this callback arrived.
                Hub?.Register(registrationId, Tags);
            }
            catch (Java.Lang.Exception e)
            {
                ExceptionHandler.Handling(e);
            }
            catch (Exception exception)
            {
                ExceptionHandler.Handling(exception);
            }
        }

        protected override void OnUnRegistered(Context context, string registrationId)
        {

            try
            {
                Hub?.Unregister();
            }
            catch (Java.Lang.Exception e)
            {
                ExceptionHandler.Handling(e);
            }
            catch (Exception exception)
            {
                ExceptionHandler.Handling(exception);
            }
        }

        protected override void OnMessage(Context context, Intent intent)
        {
            try
            {
                // Ignores messages that lack extras or whose configuration extra differs from
                // Config.ConfigurationName.
                if (intent == null || intent.Extras == null || Config.ConfigurationName != intent.Extras.GetString("configuration"))
                    return;

                Intent resultIntent = new Intent(context, typeof(MainActivity));
                resultIntent.PutExtra("page", intent.Extras.GetString("page"));

                // CancelCurrent drops any earlier pending intent with request code 0, so a tap
                // opens the page named in the latest message.
                PendingIntent pendingIntent = PendingIntent.GetActivity(context, 0, resultIntent, PendingIntentFlags.CancelCurrent);

                Notification.Builder builder = new Notification.Builder(this)
                    .SetContentIntent(pendingIntent)
                    .SetContentTitle(intent.Extras.GetString("title"))
                    .SetContentText(intent.Extras.GetString("message"))
                    .SetDefaults(NotificationDefaults.Sound)
                    .SetSmallIcon(Resource.Drawable.Icon);

                Notification notification = builder.Build();
                // AutoCancel removes the notification when it is tapped.
                notification.Flags = NotificationFlags.AutoCancel | NotificationFlags.HighPriority;

                NotificationManager notificationManager = GetSystemService(Context.NotificationService) as NotificationManager;

                if (notificationManager == null)
                    return;

                // The fixed id 0 makes each new notification replace the previous one instead of
                // stacking.
                notificationManager.Notify(0, notification);

                PowerManager powerManager = (PowerManager)context.GetSystemService(PowerService);
                // Wakes the screen on arrival; the lock releases itself after three seconds.
                PowerManager.WakeLock wakelock = powerManager.NewWakeLock(WakeLockFlags.ScreenDim | WakeLockFlags.AcquireCausesWakeup, "");
                wakelock.Acquire(3000);
            }
            catch (Java.Lang.Exception e)
            {
                ExceptionHandler.Handling(e);
            }
            catch (Exception exception)
            {
                ExceptionHandler.Handling(exception);
            }
        }

        protected override bool OnRecoverableError(Context context, string errorId)
        {
            return true;
        }

        protected override void OnError(Context context, string errorId)
        {

        }
    }
}

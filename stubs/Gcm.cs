// Stand-in of the Gcm.Client library: registration ids made here, and broadcasts handed to the app's service.
using System;
using System.Security.Cryptography;
using System.Text;
using Android.App;
using Android.Content;

namespace Gcm.Client
{
    public partial class Resource
    {
        public partial class String
        {
            public static int library_name;
        }
    }

    public static class GcmClient
    {
        internal const string Registration = "com.google.android.c2dm.intent.REGISTRATION";

        public static void CheckDevice(Context context) { }

        public static void CheckManifest(Context context) { }

        /// <summary>Makes a registration id from the sender ids and the package, and broadcasts it as REGISTRATION.</summary>
        public static void Register(Context context, params string[] senderIds)
        {
            // The id is a local hash broadcast at once on this thread, whereas the library's
            // registration goes through Google's servers and comes back later.
            var id = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(string.Join(",", senderIds) + "/" + context.PackageName)));
            context.SendBroadcast(new Intent(Registration).PutExtra("registration_id", id));
        }
    }

    public abstract class GcmServiceBase : Service
    {
        protected abstract void OnRegistered(Context context, string registrationId);
        protected abstract void OnUnRegistered(Context context, string registrationId);
        protected abstract void OnMessage(Context context, Intent intent);
        protected virtual bool OnRecoverableError(Context context, string errorId) => true;
        protected abstract void OnError(Context context, string errorId);

        /// <summary>Calls the handler of the intent's action and extras.</summary>
        internal void Handle(Context context, Intent intent)
        {
            if (intent.Action == "com.google.android.c2dm.intent.RECEIVE")
                OnMessage(context, intent);
            else if (intent.Action != GcmClient.Registration)
                return;
            else if (intent.Extras.GetString("error") is string error)
                OnError(context, error);
            else if (intent.Extras.GetString("unregistered") is string unregistered)
                OnUnRegistered(context, unregistered);
            else
                OnRegistered(context, intent.Extras.GetString("registration_id"));
        }
    }

    public abstract class GcmBroadcastReceiverBase<T> : BroadcastReceiver where T : GcmServiceBase, new()
    {
        /// <summary>
        /// The service's handler is called directly on a new instance, whereas the library starts
        /// the service with an intent.
        /// </summary>
        public override void OnReceive(Context context, Intent intent) => new T().Handle(context, intent);
    }
}

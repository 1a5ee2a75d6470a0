/*
 * Routes GCM broadcasts to GcmService: the generic base hands received, registration and retry
 * intents to that service.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.OS;
using Gcm.Client;

namespace MobileTH.Droid.Components
{
    /// <summary>
    /// Only senders holding the c2dm SEND permission can deliver these intents; each filter's
    /// category is the package-name token.
    /// </summary>
    [BroadcastReceiver(Permission = "com.google.android.c2dm.permission.SEND", Exported = true)]
    [IntentFilter(new[] { "com.google.android.c2dm.intent.RECEIVE" }, Categories = new[] { "@PACKAGE_NAME@" })]
    [IntentFilter(new[] { "com.google.android.c2dm.intent.REGISTRATION" }, Categories = new[] { "@PACKAGE_NAME@" })]
    [IntentFilter(new[] { "com.google.android.gcm.intent.RETRY" }, Categories = new[] { "@PACKAGE_NAME@" })]
    public class PushHandlerBroadcastReceiver : GcmBroadcastReceiverBase<GcmService>
    {
        // Sender ids that GcmService passes to GcmClient.Register.
        public static string[] SenderIds = new[] { "<firebase-sender-id>" }; // firebase sender id 
    }
    
}

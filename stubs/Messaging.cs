// Stand-in of the WindowsAzure.Messaging notification hub: registrations kept in this process, the hub's view.
using System.Collections.Generic;
using Android.Content;
using Android.OS;

namespace WindowsAzure.Messaging
{
    public static class ConnectionString
    {
        public static string CreateUsingSharedAccessKeyWithListenAccess(Java.Net.URI endPoint, string accessSecret) =>
            "Endpoint=" + endPoint + ";SharedAccessKeyName=DefaultListenSharedAccessSignature;SharedAccessKey=" + accessSecret;
    }

    public class NotificationHub : Java.Lang.Object
    {
        static readonly List<Registration> registrations = new List<Registration>();

        Registration registration;

        /// <summary>
        /// All three arguments are ignored, and no hub is contacted.
        /// </summary>
        public NotificationHub(string notificationHubPath, string connectionString, Context context) { }

        /// <summary>The registrations the hub holds.</summary>
        public static Registration[] Registrations { get { lock (registrations) return registrations.ToArray(); } }

        public Registration Register(string pnsHandle, params string[] tags)
        {
            Unregister();
            registration = new Registration { PNSHandle = pnsHandle, Tags = tags };
            lock (registrations) registrations.Add(registration);
            Device.Show("push registered: " + pnsHandle + " tags: " + string.Join(",", tags ?? new string[0]));
            return registration;
        }

        public void Unregister()
        {
            bool removed;
            lock (registrations) removed = registrations.Remove(registration);
            if (removed)
                Device.Show("push unregistered: " + registration.PNSHandle);
        }
    }

    public class Registration : Java.Lang.Object
    {
        public string PNSHandle { get; internal set; }
        public string[] Tags { get; internal set; }
    }
}

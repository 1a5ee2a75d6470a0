// Stand-in of AndroidX.Core: runtime permissions, of which the device grants none, and the file provider.
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        public static Permission CheckSelfPermission(Context context, string permission) => Permission.Denied;
    }
}

namespace AndroidX.Core.App
{
    public static class ActivityCompat
    {
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode) => Device.Show("permission requested: " + string.Join(", ", permissions));
    }
}

namespace AndroidX.Core.Content
{
    /// <summary>Shares a file of the device's storage as content://AUTHORITY/PATH, PATH being the file's place under the storage root.</summary>
    public class FileProvider
    {
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        {
            var path = System.IO.Path.GetRelativePath(Device.Dir, file.CanonicalPath);
            if (path.StartsWith(".."))
                throw new System.ArgumentException("Failed to find configured root that contains " + file.Path);
            return Android.Net.Uri.Parse("content://" + authority + "/" + path.Replace(System.IO.Path.DirectorySeparatorChar, '/'));
        }
    }
}

/*
 * Stores the user's domain name and access token in the private "MobileTH" shared preferences
 * file. It reopens the file on every get and set instead of caching, so values survive restarts
 * and each read sees the latest commit.
 */
using Android.App;
using Android.Content;
using MobileTH.Core.Interfaces;

namespace MobileTH.Droid.Models
{
    public class User : IUser
    {
        public string DomainName
        {
            get
            {
                var prefs = Application.Context.GetSharedPreferences("MobileTH", FileCreationMode.Private);
                return prefs.GetString("UserDomainName", "");
            }
            set
            {
                var prefs = Application.Context.GetSharedPreferences("MobileTH", FileCreationMode.Private);
                var editor = prefs.Edit();
                editor.PutString("UserDomainName", value);
                // Commit writes synchronously on the calling thread, so a read that follows sees
                // the new value.
                editor.Commit();
            }
        }

        public string AccessToken
        {
            get
            {
                var prefs = Application.Context.GetSharedPreferences("MobileTH", FileCreationMode.Private);
                // Read by FileProvider to build each request's bearer header.
                return prefs.GetString("AccessToken", "");
            }
            set
            {
                var prefs = Application.Context.GetSharedPreferences("MobileTH", FileCreationMode.Private);
                var editor = prefs.Edit();
                editor.PutString("AccessToken", value);
                editor.Commit();
            }
        }
    }
}

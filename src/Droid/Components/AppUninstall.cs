/*
 * Starts Android system screens to remove one package and to open the store listing of another,
 * and checks whether a package is installed. Both async methods cast the page to an Activity and
 * only post their work to its UI thread, so their tasks finish before any system screen appears.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using MobileTH.Core.Interfaces;
using Uri = Android.Net.Uri;

namespace MobileTH.Droid.Components
{
    internal class AppUninstall : IAppUninstall
    {
        private IPage Page { get; }

        public AppUninstall(IPage page)
        {
            Page = page;
        }

        public async Task UninstallAppAsync()
        {
            var activity = (Activity) Page;
            activity.RunOnUiThread(() =>
            {
                var intent = new Intent(Intent.ActionUninstallPackage);
                // The package: URI names the package to remove. Request code 2 differs from the
                // file chooser's code 1, so MainActivity.OnActivityResult builds no file results
                // for it.
                intent.SetData(Uri.Parse("package:com.mobileth.release"));
                activity.StartActivityForResult(intent, 2);
            });
        }

        public async Task InstallAppAsync()
        {
            var activity = (Activity)Page;
            activity.RunOnUiThread(() =>
            {
                try
                {
                    // The market: scheme needs a store app; if no activity can handle it, the
                    // catch opens the same listing over http in whatever handles web links.
                    activity.StartActivityForResult(new Intent(Intent.ActionView, Uri.Parse("market://details?id=com.mobilethr.release")), 3);
                }
                catch (ActivityNotFoundException)
                {
                    activity.StartActivityForResult(new Intent(Intent.ActionView, Uri.Parse("http://play.google.com/store/apps/details?id=com.mobilethr.release")), 3);
                }

            });
        }

        public bool AppIsInstalled(string packageName)
        {
            var installedApps = Application.Context.PackageManager.GetInstalledApplications(PackageInfoFlags.Activities);
            return installedApps.Any(x=>x.PackageName == packageName);
        }
    }
}

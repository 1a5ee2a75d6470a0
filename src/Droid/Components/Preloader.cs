/*
 * Shows and hides a full-screen loading popup with a message. Show inflates the Preloader layout,
 * sets its Text-tagged view, measures the display, and returns a Task whose body creates and shows
 * the popup on the UI thread and stores it in preloaderFullScreen. Hide returns a Task whose body
 * dismisses that stored popup.
 */
using Android.Views;
using Android.Widget;
using Android.App;
using Android.Content;
using MobileTH.Core.Interfaces;
using System.Threading.Tasks;

namespace MobileTH.Droid.Components
{
    public class Preloader : IPreloader
    {
        /// <summary>
        /// Holds only the most recently created popup, so Hide dismisses just that one.
        /// </summary>
        PopupWindow preloaderFullScreen { get; set; }

        IPage Page { get; }

        public Preloader(IPage page)
        {
            Page = page;
        }
        
        public Task ShowPreloaderFullScreenAsync(string message = "Идет загрузка")
        {
            Activity activity = (Activity)Page;

            LayoutInflater layoutInflater = (LayoutInflater)activity.GetSystemService(Context.LayoutInflaterService);

            LinearLayout layoutView = activity.FindViewById<LinearLayout>(Resource.Id.Main);

            View preloaderView = layoutInflater.Inflate(Resource.Layout.Preloader, null, false);
            TextView textView = (TextView)preloaderView.FindViewWithTag("Text");

            textView.Text = message;

            Android.Graphics.Point size = new Android.Graphics.Point();
            
            // GetRealSize gives the full display size including system bars, so the popup covers
            // the whole screen.
            activity.WindowManager.DefaultDisplay.GetRealSize(size);
            
            return new Task(() => {
                activity.RunOnUiThread(() => {

                    // Assigned inside the UI-thread body, so the field stays unchanged until that
                    // body runs.
                    preloaderFullScreen = new PopupWindow(preloaderView, size.X , size.Y, true);
                    preloaderFullScreen.ContentView = preloaderView;
                    preloaderFullScreen.ShowAtLocation(layoutView, GravityFlags.Center, 0, 0);
                });
            });
        }

        public Task HidePreloaderFullScreenAsync()
        {
            return new Task(() =>
            {
                ((Activity)Page).RunOnUiThread(() => {
                    preloaderFullScreen.Dismiss();
                });
            });
        }
    }
}

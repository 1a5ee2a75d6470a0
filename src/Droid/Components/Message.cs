/*
 * Shows a message as a popup over the page's main layout. ShowMessageAsync inflates the Message
 * layout, finds its parts by tag, sets the text and a background color for the severity, and
 * returns a Task whose body posts popup creation to the UI thread. The popup takes the Main
 * layout's size, sits at the top and closes when its button is clicked.
 */
using System.Threading.Tasks;
using Android.Views;
using Android.Widget;
using Android.App;
using MobileTH.Core.Enums;
using Android.Graphics;
using Android.Content;
using MobileTH.Core.Interfaces;
using MobileTH.Droid;

namespace MobileTH.Droid.Components
{
    public class Message : IMessage
    {
        IPage Page { get; }

        public Message(IPage page)
        {
            Page = page;
        }

        public Task ShowMessageAsync(string message, MessageTypesEnum type)
        {
            // Page must be an Activity, or this cast throws.
            Activity activity = (Activity)Page;

            LayoutInflater layoutInflater = (LayoutInflater)activity.GetSystemService(Context.LayoutInflaterService);

            // The activity's layout must contain a LinearLayout with id Main; it anchors the popup
            // and supplies its size.
            LinearLayout layoutView = activity.FindViewById<LinearLayout>(Resource.Id.Main);
            View messageView = layoutInflater.Inflate(Resource.Layout.Message, null, false);
            // The Message layout must tag its views Container, Text and Button; a missing tag
            // makes FindViewWithTag return null.
            LinearLayout containerView =  (LinearLayout)messageView.FindViewWithTag("Container");
            TextView textView = (TextView)messageView.FindViewWithTag("Text");
            Button buttonView = (Button)messageView.FindViewWithTag("Button");

            textView.Text = message;

            // A type outside these four cases keeps the layout's own background.
            switch (type)
            {
                case MessageTypesEnum.Success:
                    containerView.SetBackgroundColor(Color.ParseColor("#2e8b57"));
                    break;
                case MessageTypesEnum.Error:
                    containerView.SetBackgroundColor(Color.ParseColor("#cd5c5c"));
                    break;
                case MessageTypesEnum.Info:
                    containerView.SetBackgroundColor(Color.ParseColor("#1e90ff"));
                    break;
                case MessageTypesEnum.Warning:
                    containerView.SetBackgroundColor(Color.ParseColor("#ff8c00"));
                    break;
            }
           
           return new Task(()=> {

                activity.RunOnUiThread(()=> {

                    // Width and height come from the Main layout at the moment the body runs.
                    PopupWindow popup = new PopupWindow(messageView, layoutView.Width, layoutView.Height, true);
                            
                    popup.ContentView = messageView;

                    // Each run of the body adds one more click handler to this button.
                    buttonView.Click += (sender, e) => {
                        popup.Dismiss();
                    };

                    popup.ShowAtLocation(layoutView, GravityFlags.Top, 0, 0);
                });
            });      
        }
    }
}

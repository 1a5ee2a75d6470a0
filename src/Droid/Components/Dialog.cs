/*
 * Shows modal confirm, alert and text-prompt dialogs on the page's UI thread and reports the
 * user's answer through callbacks. Each method returns an unstarted Task whose body only posts the
 * dialog to the UI thread. Callers must therefore call Start, and the task completes before the
 * user answers. Results arrive only through the callbacks.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Widget;
using MobileTH.Core.Interfaces;
using MobileTH.Core.Models;

namespace MobileTH.Droid.Components
{
    public class Dialog : IDialog
    {
        private Interfaces.IPage Page { get; }

        public Dialog(Interfaces.IPage page)
        {
            Page = page;
        }

        public Task ConfirmShowAsync(string message, Action callbackOk, Action callbackCancel)
        {
            var activity = (Activity)Page;
            return new Task(()=> activity.RunOnUiThread(() =>
            {
                using (var alert = new AlertDialog.Builder(activity))
                {
                    // Null callbacks are allowed: the ?. calls let the button just close the
                    // dialog.
                    alert.SetMessage(message)
                        .SetPositiveButton(I18N.Main.Ok, (sender, args) => { callbackOk?.Invoke(); })
                        .SetNegativeButton(I18N.Main.Cancel, (sender, args) => { callbackCancel?.Invoke(); })
                        .SetCancelable(false)
                        .Show();
                }
            }));
        }

        public Task AlertShowAsync(string message, Action callback = null)
        {
            var activity = (Activity)Page;
            return new Task(() => activity.RunOnUiThread(() =>
            {
                using (var alert = new AlertDialog.Builder(activity))
                {
                    alert.SetMessage(message)
                        .SetPositiveButton(I18N.Main.Ok, (sender, args) => { callback?.Invoke(); })
                        .SetCancelable(false)
                        .Show();
                }
            }));
        }

        public Task PromtShowAsync(string message, Action<string> callback)
        {
            var activity = (Activity)Page;
            // The input view is created when the method is called, not when the task runs, and its
            // text is read only when OK is pressed.
            var input = new EditText(activity);
            input.SetRawInputType(Android.Text.InputTypes.ClassText);
            return new Task(() => activity.RunOnUiThread(() =>
            {
                using (var alert = new AlertDialog.Builder(activity))
                {
                    alert.SetMessage(message)
                        .SetView(input)
                        .SetPositiveButton(I18N.Main.Ok, (sender, args) => { callback?.Invoke(input.Text); })
                        .SetCancelable(false)
                        .Show();
                }
            }));
        }
    }
}

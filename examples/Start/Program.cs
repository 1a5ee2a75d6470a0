// The host's part: starts the app as Android would, then plays the page and the person from standard input.
using System;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using MobileTH.Droid;
using MobileTH.Droid.Pages;

var app = new App(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
app.OnCreate();
var intent = new Intent(app, typeof(MainActivity));
if (args.Length > 0)
    intent.PutExtra("page", args[0]);
app.StartActivity(intent);
var webView = MainActivity.Activity.FindViewById<WebView>(Resource.Id.MainWebView);
Settle();

// The network delivers the first page.
webView.WebViewClient.OnPageFinished(webView, webView.Url);
Settle();

string line;
while ((line = Console.ReadLine()) != null)
{
    if (line.StartsWith('{'))
        webView.CallInterface("external", "notify", line);
    else if (line == "back")
        webView.DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, Keycode.Back));
    else if (line == "ok" || line == "cancel")
        AlertDialog.Showing.Last().GetButton((int)(line == "ok" ? DialogButtonType.Positive : DialogButtonType.Negative)).PerformClick();
    Settle();
}

// Waits until the app has shown nothing new for a moment.
static void Settle()
{
    int count;
    do
    {
        count = Device.Lines.Length;
        Thread.Sleep(300);
    } while (count != Device.Lines.Length);
}

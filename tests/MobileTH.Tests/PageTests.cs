/*
 * Exercises the main activity and its web view clients. Each test starts the activity through
 * Host, gets its web view, and calls the WebViewClient and WebChromeClient callbacks directly. It
 * then checks the popups, dialogs, injected scripts, loaded page data and sent intents that
 * result. Request lets the error callbacks be given a chosen main-frame flag and URL without a
 * real load.
 */
#pragma warning disable CS0612 // the clients' deprecated callbacks are the ones the app overrides
using System.Linq;
using System.Threading;
using Android.Content;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using MobileTH.Core.Enums;
using MobileTH.Core.Interfaces;
using MobileTH.Core.Models;
using MobileTH.Droid;
using MobileTH.Droid.Components;
using Ninject;
using Xunit;
using Uri = Android.Net.Uri;

namespace MobileTH.Tests
{
    public class PageTests
    {
        /// <summary>
        /// Text of the preloader popup. Tests find the preloader by this exact string, so it must
        /// match what the app shows.
        /// </summary>
        const string Loading = "Идет загрузка";

        /// <summary>
        /// Carries just a main-frame flag and a URL, the two inputs these tests vary when calling
        /// the error callbacks.
        /// </summary>
        record Request(bool IsForMainFrame, Uri Url) : IWebResourceRequest;

        [Fact]
        public void Start()
        {
            // Starting on "news/1" shows that the page argument is appended to the portal's
            // webclient base URL, as the last assertion checks.
            var activity = Host.Start("news/1");
            var webView = activity.WebView();

            // Every service the activity exposes must be created by the time Start returns.
            Assert.All(new object[] { activity.User, activity.Preloader, activity.JsProvider, activity.FileProvider, activity.FileLoader, activity.Message, activity.Dialog, activity.AppUninstall }, Assert.NotNull);
            var settings = webView.Settings;
            // All six web settings must be on, and a single false fails the combined check.
            Assert.True(settings.JavaScriptEnabled && settings.AllowFileAccess && settings.DomStorageEnabled && settings.AllowFileAccessFromFileURLs
                && settings.AllowUniversalAccessFromFileURLs && settings.JavaScriptCanOpenWindowsAutomatically);
            // The user agent must end with the app info suffix, which holds the version and
            // package name.
            Assert.EndsWith(" (AppInfo:1.0-com.mobileth.beta)", settings.UserAgentString);
            Assert.IsType<AppWebViewClient>(webView.WebViewClient);
            Assert.IsType<AppWebChromeClient>(webView.WebChromeClient);
            // A JSON message with Name and Params, in the form the page sends. ChangeTokenApi is
            // expected to store Params as the user's access token.
            activity.Notify("{\"Name\":\"ChangeTokenApi\",\"Params\":\"t1\"}");
            Assert.Equal("t1", activity.User.AccessToken);
            // Starting also requests the camera permission, which is recorded in Host.Shown.
            Assert.Contains("permission requested: android.permission.CAMERA", Host.Shown);
            Assert.Equal("https://portal.example/webclient/news/1", webView.Url);
        }

        [Fact]
        public void PageLoadFeedback()
        {
            // With no page argument, the web view opens the webclient base URL itself.
            var activity = Host.Start();
            var webView = activity.WebView();
            Assert.Equal("https://portal.example/webclient/", webView.Url);
            var preloader = Host.Popup(Loading);
            // The token is set after start so the injected script can be seen to use the current
            // value.
            activity.User.AccessToken = "t2";

            // There are two finish events, one for a foreign host and one for the portal URL. The
            // expected list shows IsNewApp is injected on both, but the access token only on the
            // portal page.
            webView.WebViewClient.OnPageFinished(webView, "https://other.example/");
            webView.WebViewClient.OnPageFinished(webView, webView.Url);

            // The comparison is order-sensitive: the token script must come after the IsNewApp
            // script for the same load.
            Assert.Equal(new[] { "window.IsNewApp = true", "window.IsNewApp = true", "window.AccessToken = 't2'" }, webView.Scripts);
            // Until polls, so the preloader is allowed to close after the callback returns.
            Host.Until(() => !PopupWindow.Showing.Contains(preloader));
        }

        [Fact]
        public void Page_start_shows_the_preloader_for_http_urls_only()
        {
            var webView = Host.Start().WebView();
            // Dismiss the preloader that Start showed, so only the started events can bring it
            // back.
            Host.Popup(Loading).Dismiss();

            // A file URL start must not show the preloader, while the http start must.
            webView.WebViewClient.OnPageStarted(webView, "file:///android_asset/index.html", null);
            webView.WebViewClient.OnPageStarted(webView, "http://portal.example/webclient/", null);

            Host.Popup(Loading);
            // Waiting gives any late extra popup time to appear. Exactly one popup then means the
            // file URL added none.
            Thread.Sleep(200);
            Assert.Single(Host.Popups);
        }

        [Fact]
        public void CouldNotConnectPage()
        {
            var webView = Host.Start().WebView();
            var preloader = Host.Popup(Loading);

            // An HTTP error on a sub-frame leaves the page alone, so no data is loaded.
            webView.WebViewClient.OnReceivedHttpError(webView, new Request(false, Uri.Parse("https://portal.example/frame")), null);
            Assert.Null(webView.Data);

            // A main-frame error replaces the page with the could-not-connect message. Its retry
            // link points back at the failed URL, and the preloader is hidden.
            webView.WebViewClient.OnReceivedHttpError(webView, new Request(true, Uri.Parse("https://portal.example/webclient/")), null);
            Assert.Contains(I18N.Main.CouldNotConnect, webView.Data);
            Assert.Contains("location.href='https://portal.example/webclient/'", webView.Data);
            Host.Until(() => !PopupWindow.Showing.Contains(preloader));
        }

        [Theory]
        [InlineData(ClientError.Timeout, true)]
        [InlineData(ClientError.HostLookup, true)]
        [InlineData(ClientError.Connect, true)]
        [InlineData((ClientError)(-12), false)]
        public void Client_errors_show_the_could_not_connect_page_for_timeout_host_lookup_and_connect(ClientError error, bool shown)
        {
            var webView = Host.Start().WebView();

            webView.WebViewClient.OnReceivedError(webView, new Request(true, Uri.Parse(webView.Url)), new WebResourceError(error, ""));

            // Data is null when nothing was loaded, and the null-conditional with == true turns
            // that case into false.
            Assert.Equal(shown, webView.Data?.Contains("location.href='https://portal.example/webclient/'") == true);
        }

        [Fact]
        public void JsDialogs()
        {
            var webView = Host.Start().WebView();
            var alert = new JsResult();
            var prompt = new JsPromptResult();

            // OnJsAlert returns true, meaning the app shows the dialog itself. Pressing the
            // positive button then confirms the result.
            Assert.True(webView.WebChromeClient.OnJsAlert(webView, webView.Url, "A1", alert));
            Host.Dialog("A1").Press(DialogButtonType.Positive);
            Assert.True(alert.Confirmed);

            // The prompt dialog's view is an EditText. Its text at the moment the positive button
            // is pressed becomes the prompt's answer.
            webView.WebChromeClient.OnJsPrompt(webView, webView.Url, "P1", "", prompt);
            var dialog = Host.Dialog("P1");
            ((EditText)dialog.View).Text = "typed";
            dialog.Press(DialogButtonType.Positive);
            Assert.Equal("typed", prompt.Text);
        }

        [Theory]
        [InlineData(DialogButtonType.Positive, true)]
        [InlineData(DialogButtonType.Negative, false)]
        public void Js_confirm_answers_ok_or_cancel(DialogButtonType button, bool confirmed)
        {
            var webView = Host.Start().WebView();
            var result = new JsResult();

            webView.WebChromeClient.OnJsConfirm(webView, webView.Url, "C1", result);
            Host.Dialog("C1").Press(button);

            // The positive button confirms and the negative button cancels.
            Assert.Equal(confirmed, result.Confirmed);
        }

        [Fact]
        public void BackKey()
        {
            // Host.Run feeds input lines in order: back raises the exit question, ok answers it,
            // and the process must then end.
            var (output, _) = Host.Run("back", "ok");

            Assert.Contains("dialog shown: " + I18N.Main.ExitAnswer, output);
            Assert.EndsWith("process ended\n", output);
        }

        [Fact]
        public void Back_key_goes_back_while_the_web_view_can()
        {
            var activity = Host.Start();
            var webView = activity.WebView();
            // One navigation gives the web view history, so Back goes back instead of asking to
            // exit.
            webView.LoadUrl("https://portal.example/webclient/news");

            // Back is handled and returns to the base URL. Other keys are reported as not handled.
            Assert.True(webView.DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, Keycode.Back)));
            Assert.False(webView.DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, Keycode.A)));

            Assert.Equal("https://portal.example/webclient/", webView.Url);
            // After the wait, no exit dialog may be showing.
            Thread.Sleep(200);
            Assert.Empty(Android.App.AlertDialog.Showing);
        }

        [Theory]
        [InlineData("tel:+70001112233", Intent.ActionDial)]
        [InlineData("geo:55.75,37.61", Intent.ActionView)]
        [InlineData("https://portal.example/webclient/news", null)]
        public void LinksAndPageRequests(string url, string action)
        {
            var webView = Host.Start().WebView();

            // tel and geo URLs are taken over by the app and sent as Dial and View intents
            // carrying the URL. Portal URLs stay in the web view and no intent is sent.
            Assert.Equal(action != null, webView.WebViewClient.ShouldOverrideUrlLoading(webView, url));

            Assert.Equal(action, Host.Intents.SingleOrDefault().Intent?.Action);
            // Data is compared only when an intent was sent; otherwise both sides are null.
            Assert.Equal(action == null ? null : url, Host.Intents.SingleOrDefault().Intent?.Data.ToString());
        }

        [Fact]
        public void Ssl_errors_cancel_the_load_and_the_portal_pages_permission_requests_are_granted()
        {
            var webView = Host.Start().WebView();
            var handler = new SslErrorHandler();
            var request = new PermissionRequest(Uri.Parse("https://portal.example/"), "android.webkit.resource.VIDEO_CAPTURE");
            var foreign = new PermissionRequest(Uri.Parse("https://other.example/"), "android.webkit.resource.VIDEO_CAPTURE");

            // An SSL error must cancel the load.
            webView.WebViewClient.OnReceivedSslError(webView, handler, null);
            webView.WebChromeClient.OnPermissionRequest(request);
            webView.WebChromeClient.OnPermissionRequest(foreign);

            Assert.True(handler.Cancelled);
            // Requests from the portal origin are granted every resource they ask for. Other
            // origins are denied and granted nothing.
            Assert.Equal(request.GetResources(), request.Granted);
            Assert.True(foreign.Denied && foreign.Granted == null);
        }

        [Theory]
        [InlineData(MessageTypesEnum.Success, "#2e8b57")]
        [InlineData(MessageTypesEnum.Warning, "#ff8c00")]
        [InlineData(MessageTypesEnum.Info, "#1e90ff")]
        [InlineData(MessageTypesEnum.Error, "#cd5c5c")]
        public void MessagePopup(MessageTypesEnum type, string colour)
        {
            Host.Start();

            // The returned task is started explicitly here, and the popup is then looked up by its
            // text.
            App.Container.Get<IMessage>().ShowMessageAsync("Сообщение", type).Start();

            var popup = Host.Popup("Сообщение");
            // Each message type maps to its own background colour on the view tagged Container.
            // Clicking the view tagged Button closes the popup.
            Assert.Equal(colour, popup.ContentView.FindViewWithTag("Container").BackgroundColor.ToString());
            popup.ContentView.FindViewWithTag("Button").PerformClick();
            Assert.DoesNotContain(popup, PopupWindow.Showing);
        }
    }
}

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
        const string Loading = "Идет загрузка";

        record Request(bool IsForMainFrame, Uri Url) : IWebResourceRequest;

        [Fact]
        public void Start()
        {
            var activity = Host.Start("news/1");
            var webView = activity.WebView();

            Assert.All(new object[] { activity.User, activity.Preloader, activity.JsProvider, activity.FileProvider, activity.FileLoader, activity.Message, activity.Dialog, activity.AppUninstall }, Assert.NotNull);
            var settings = webView.Settings;
            Assert.True(settings.JavaScriptEnabled && settings.AllowFileAccess && settings.DomStorageEnabled && settings.AllowFileAccessFromFileURLs
                && settings.AllowUniversalAccessFromFileURLs && settings.JavaScriptCanOpenWindowsAutomatically);
            Assert.EndsWith(" (AppInfo:1.0-com.mobileth.beta)", settings.UserAgentString);
            Assert.IsType<AppWebViewClient>(webView.WebViewClient);
            Assert.IsType<AppWebChromeClient>(webView.WebChromeClient);
            activity.Notify("{\"Name\":\"ChangeTokenApi\",\"Params\":\"t1\"}");
            Assert.Equal("t1", activity.User.AccessToken);
            Assert.Contains("permission requested: android.permission.CAMERA", Host.Shown);
            Assert.Equal("https://portal.example/webclient/news/1", webView.Url);
        }
    }
}

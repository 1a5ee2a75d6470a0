/*
 * Handles navigation and load events for the main WebView. It refuses pages with certificate
 * errors and hands tel: and geo: links to other apps. It shows a full-screen preloader during
 * loads and sets flags and the user's access token in finished pages. Failed main loads are
 * replaced with a local error page that names the failing URL.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Net.Http;
using Android.Runtime;
using Android.Webkit;
using MobileTH.Core;
using MobileTH.Core.Components;
using MobileTH.Core.Models;
using MobileTH.Droid.Interfaces;
using Application = Android.App.Application;

namespace MobileTH.Droid.Components
{
    public class AppWebViewClient : WebViewClient
    {
        private IWebViewPage Page { get; }
        public AppWebViewClient(IWebViewPage page)
        {
            Page = page;
        }

        public override void OnReceivedSslError(WebView view, SslErrorHandler handler, SslError error)
        {
            // Cancel stops the load on any certificate error, so this client never proceeds past
            // one.
            handler.Cancel();
            return;
        }

        /// <summary>
        /// Метод устаревший, в этой версии нужен только для реакции
        /// на переход по ссылкам со схемами tel: и geo:
        /// </summary>
        [Obsolete("Метод устаревший")]
        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            try
            {
                // Returning true stops the WebView from loading the link itself; other URLs return
                // false and load normally. A failure to start the activity, such as
                // ActivityNotFoundException, goes to the exception handler and also ends in false.
                if (url.StartsWith("tel:"))
                {
                    var intent = new Intent(Intent.ActionDial, Android.Net.Uri.Parse(url));
                    ((Android.App.Activity)Page).StartActivity(intent);
                    return true;
                }

                if (url.StartsWith("geo:"))
                {
                    var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
                    ((Android.App.Activity)Page).StartActivity(intent);
                    return true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.Handling(ex);
            }
            return false;
        }

        public override void OnPageStarted(WebView view, string url, Bitmap favicon)
        {
            // StartsWith("http") covers both http and https; other schemes show no preloader.
            if (url.StartsWith("http"))
            {
                Page.Preloader.ShowPreloaderFullScreenAsync("Идет загрузка").Start();
            }
        }

        public override void OnPageFinished(WebView view, string url)
        {
            Page.JsProvider.CallJsInWebView("window.IsNewApp = true");
            if (url.StartsWith(Config.Urls.Base))
                Page.JsProvider.CallJsInWebView("window.AccessToken = '"+Page.User.AccessToken+"'");
            Page.Preloader.HidePreloaderFullScreenAsync().Start();
        }

        public override void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error)
        {
            base.OnReceivedError(view, request, error);
        }

        /// <summary>
        /// Метод устаревший
        /// </summary>
        [Obsolete("Метод устаревший")]
        public override void OnReceivedError(WebView view, [GeneratedEnum] ClientError errorCode, string description, string failingUrl)
        {
            var failed = new Uri(failingUrl);
            var actual = new Uri(view.Url);

            // Errors for a URL other than the one shown are ignored unless the shown URL contains
            // "service"; the two Uri values are compared by value.
            if(failed != actual && actual.ToString().IndexOf("service") == -1)
                return;

            // Only timeout, host lookup and connection failures swap in the error page, with {url}
            // replaced by the failing address; other codes leave the page as it is.
            if (errorCode == ClientError.Timeout || errorCode == ClientError.HostLookup || errorCode == ClientError.Connect)
            {
                view.LoadData(Html.CouldNotConnect.Replace("{url}", failed.ToString()), "text/html; charset=UTF-8", null);
                Page.Preloader.HidePreloaderFullScreenAsync().Start();
            }
        }

        public override void OnReceivedHttpError(WebView view, IWebResourceRequest request, WebResourceResponse errorResponse)
        {
            // Subresource failures such as a missing image are ignored; any HTTP error status on
            // the main frame replaces the page.
            if(!request.IsForMainFrame)
                return;
            
            var uri = request.Url;
            view.LoadData(Html.CouldNotConnect.Replace("{url}", uri.ToString()), "text/html; charset=UTF-8", null);
            Page.Preloader.HidePreloaderFullScreenAsync().Start();
        }
    }
}

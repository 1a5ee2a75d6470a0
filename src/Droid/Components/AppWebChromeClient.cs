/*
 * Routes the WebView's file chooser, its JavaScript alert, confirm and prompt dialogs, and its
 * device permission requests to the page's file provider and dialog services.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Webkit;
using MobileTH.Core.Enums;
using MobileTH.Core.Models;
using MobileTH.Droid.Interfaces;

namespace MobileTH.Droid.Components
{
    public class AppWebChromeClient : WebChromeClient
    {
        private IWebViewPage Page { get; }

        public AppWebChromeClient(IWebViewPage page)
        {
            Page = page;
        }

        public override bool OnShowFileChooser(WebView webView, IValueCallback filePathCallback, FileChooserParams fileChooserParams)
        {
            // The callback is kept on the page and answered later in
            // MainActivity.OnActivityResult; returning true tells the WebView the app will deliver
            // the chosen files.
            Page.UploadFileCallback = filePathCallback;
            Page.FileProvider.OpenFileChoiser(new List<string>{ "image/*", "application/pdf" }, null, true);
            return true;
        }

        public override bool OnJsConfirm(WebView view, string url, string message, JsResult result)
        {
            // Returning true means the app answers the JsResult itself. The dialog task is cold,
            // so Start is needed, and the page waits until a button calls Confirm or Cancel.
            Page.Dialog.ConfirmShowAsync(message, () => { result.Confirm();}, () => { result.Cancel();}).Start();
            return true;
        }

        public override bool OnJsAlert(WebView view, string url, string message, JsResult result)
        {
            Page.Dialog.AlertShowAsync(message, callback: () => { result.Confirm(); }).Start();
            return true;
        }

        public override bool OnJsPrompt(WebView view, string url, string message, string defaultValue, JsPromptResult result)
        {
            Page.Dialog.PromtShowAsync(message, text => { result.Confirm(text); }).Start();
            return true;
        }

        public override void OnPermissionRequest(PermissionRequest request)
        {
            // Every requested resource is granted only when the origin text begins with the base
            // URL; any other origin is denied.
            if (request.Origin.ToString().StartsWith(Config.Urls.Base))
                request.Grant(request.GetResources());
            else
                request.Deny();
        }
    }
}

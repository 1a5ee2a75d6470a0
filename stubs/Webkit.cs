// Stand-in of Android.Webkit: a WebView that keeps what it is given and runs no page, plus its clients and callbacks.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Graphics;
using Android.Net.Http;
using Android.OS;
using Android.Views;
using HeyRed.Mime;

namespace Android.Webkit
{
    public class WebView : View
    {
        readonly Dictionary<string, object> interfaces = new Dictionary<string, object>();
        readonly List<string> history = new List<string>();
        readonly List<string> scripts = new List<string>();

        public WebView(Context context) : base(context) { }

        public WebSettings Settings { get; } = new WebSettings();
        public WebViewClient WebViewClient { get; private set; }
        public WebChromeClient WebChromeClient { get; private set; }
        public string Url { get; private set; }

        /// <summary>The data loaded last, and the scripts evaluated, oldest first.</summary>
        public string Data { get; private set; }
        public string[] Scripts { get { lock (scripts) return scripts.ToArray(); } }

        public event EventHandler<DownloadEventArgs> Download;

        public void SetWebViewClient(WebViewClient client) => WebViewClient = client;

        public void SetWebChromeClient(WebChromeClient client) => WebChromeClient = client;

        public void AddJavascriptInterface(object obj, string interfaceName) => interfaces[interfaceName] = obj;

        /// <summary>Sets the URL, adds it to the history and tells the client that the page started.</summary>
        public void LoadUrl(string url)
        {
            // Only records the URL and raises OnPageStarted: unlike Android, no page is fetched,
            // ShouldOverrideUrlLoading is not asked and OnPageFinished never follows.
            Url = url;
            history.Add(url);
            Device.Show("page loaded: " + url);
            WebViewClient?.OnPageStarted(this, url, null);
        }

        public void LoadData(string data, string mimeType, string encoding)
        {
            Data = data;
            Device.Show("page loaded: data (" + mimeType + "): " + data);
        }

        /// <summary>
        /// The result callback is never called here, while Android hands it the script's result.
        /// </summary>
        public void EvaluateJavascript(string script, IValueCallback resultCallback)
        {
            lock (scripts) scripts.Add(script);
            Device.Show("script run: " + script);
        }

        public bool CanGoBack() => history.Count > 1;

        /// <summary>
        /// Unlike Android, going back here raises no WebViewClient callback for the page shown
        /// again.
        /// </summary>
        public void GoBack()
        {
            history.RemoveAt(history.Count - 1);
            Url = history.Last();
            Device.Show("page loaded: " + Url);
        }

        /// <summary>The page calls a method of a JavaScript interface by its exported name, as interfaceName.method(args).</summary>
        public void CallInterface(string interfaceName, string method, params object[] args)
        {
            var obj = interfaces[interfaceName];
            // Only the Export name is matched; the JavascriptInterface attribute is not required
            // here, though Android exposes to the page only methods that carry it.
            obj.GetType().GetMethods().First(m => m.GetCustomAttribute<Java.Interop.ExportAttribute>()?.Name == method).Invoke(obj, args);
        }

        /// <summary>The page asks to download the URL.</summary>
        public void RaiseDownload(string url) => Download?.Invoke(this, new DownloadEventArgs(url));
    }

    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
        public bool AllowFileAccess { get; set; }
        public bool DomStorageEnabled { get; set; }
        public bool AllowFileAccessFromFileURLs { get; set; }
        public bool AllowUniversalAccessFromFileURLs { get; set; }
        public bool JavaScriptCanOpenWindowsAutomatically { get; set; }
        public string UserAgentString { get; set; } = "Mozilla/5.0 (Linux; Android 13) AppleWebKit/537.36 (KHTML, like Gecko) Mobile Safari/537.36";
    }

    public class WebViewClient : Java.Lang.Object
    {
        [Obsolete]
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon) { }
        public virtual void OnPageFinished(WebView view, string url) { }
        public virtual void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error)
        {
            if (request.IsForMainFrame)
#pragma warning disable CS0612 // Android's base hands main-frame errors to the deprecated overload
                OnReceivedError(view, error.ErrorCode, error.Description, request.Url.ToString());
#pragma warning restore CS0612
        }
        [Obsolete]
        public virtual void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl) { }
        public virtual void OnReceivedHttpError(WebView view, IWebResourceRequest request, WebResourceResponse errorResponse) { }
        public virtual void OnReceivedSslError(WebView view, SslErrorHandler handler, SslError error) => handler.Cancel();
    }

    public class WebChromeClient : Java.Lang.Object
    {
        public virtual bool OnShowFileChooser(WebView webView, IValueCallback filePathCallback, FileChooserParams fileChooserParams) => false;
        public virtual bool OnJsAlert(WebView view, string url, string message, JsResult result) => false;
        public virtual bool OnJsConfirm(WebView view, string url, string message, JsResult result) => false;
        public virtual bool OnJsPrompt(WebView view, string url, string message, string defaultValue, JsPromptResult result) => false;
        /// <summary>
        /// Does nothing here, while Android's default denies the request.
        /// </summary>
        public virtual void OnPermissionRequest(PermissionRequest request) { }

        public abstract class FileChooserParams : Java.Lang.Object
        {
        }
    }

    public interface IValueCallback
    {
        void OnReceiveValue(object value);
    }

    /// <summary>The page's wait for a dialog's answer; the answer is kept for the host.</summary>
    public class JsResult : Java.Lang.Object
    {
        public bool? Confirmed { get; private set; }

        public void Confirm() => Confirmed = true;

        public void Cancel() => Confirmed = false;
    }

    public class JsPromptResult : JsResult
    {
        public string Text { get; private set; }

        public void Confirm(string result)
        {
            Text = result;
            Confirm();
        }
    }

    public class PermissionRequest : Java.Lang.Object
    {
        readonly string[] resources;

        public PermissionRequest(Android.Net.Uri origin, params string[] resources) { (Origin, this.resources) = (origin, resources); }

        public Android.Net.Uri Origin { get; }
        public string[] Granted { get; private set; }
        public bool Denied { get; private set; }

        public string[] GetResources() => resources;

        public void Grant(string[] resources) => Granted = resources;

        public void Deny() => Denied = true;
    }

    public class SslErrorHandler : Java.Lang.Object
    {
        public bool Cancelled { get; private set; }

        public void Cancel() => Cancelled = true;
    }

    public interface IWebResourceRequest
    {
        bool IsForMainFrame { get; }
        Android.Net.Uri Url { get; }
    }

    public class WebResourceError : Java.Lang.Object
    {
        public WebResourceError(ClientError errorCode, string description) { (ErrorCode, Description) = (errorCode, description); }

        public ClientError ErrorCode { get; }
        public string Description { get; }
    }

    public class WebResourceResponse : Java.Lang.Object
    {
    }

    public enum ClientError
    {
        HostLookup = -2,
        Connect = -6,
        Timeout = -8
    }

    public class DownloadEventArgs : EventArgs
    {
        public DownloadEventArgs(string url) { Url = url; }

        public string Url { get; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class JavascriptInterfaceAttribute : Attribute
    {
    }

    /// <summary>MIME types by file extension, looked up in MimeTypesMap.</summary>
    public class MimeTypeMap : Java.Lang.Object
    {
        public static MimeTypeMap Singleton { get; } = new MimeTypeMap();

        public static string GetFileExtensionFromUrl(string url)
        {
            var name = url.Split('#')[0].Split('?')[0];
            name = name.Substring(name.LastIndexOf('/') + 1);
            return name.Contains('.') ? name.Substring(name.LastIndexOf('.') + 1) : "";
        }

        public string GetMimeTypeFromExtension(string extension) => string.IsNullOrEmpty(extension) ? null : MimeTypesMap.GetMimeType(extension);
    }
}

/*
 * Connects an Android WebView to the page. JavaScript calls notify with JSON, which is parsed into
 * a JsProviderCommand and handed to the hosting activity on the UI thread, and native code runs
 * script in the WebView.
 */
using System;
using Newtonsoft.Json;

using Android.Webkit;
using Android.Widget;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Content;
using Android.Runtime;
using Java.Interop;

using Java.Lang;
using Java.IO;
using MobileTH.Core.Interfaces;
using MobileTH.Core.Components;

namespace MobileTH.Droid.Components
{
    public class JsProvider : Java.Lang.Object, IJsProvider
    {
        Activity Context { get; }
        WebView WebView { get; }

        public JsProvider(WebView webView)
        {
            // The WebView's context must be an Activity that also implements IWebViewPage, because
            // OnCallJsFromWebView casts it to that interface.
            Context = (Activity)webView.Context;
            WebView = webView;
        }

        [Export("notify")]
        [JavascriptInterface]
        public void OnCallJsFromWebView(string json)
        {
            JsProviderCommand command = JsonConvert.DeserializeObject<JsProviderCommand>(json);

            // JavaScript interface calls do not arrive on the UI thread, so the handler is posted
            // there; the JSON is parsed on the calling thread.
            Context.RunOnUiThread(()=>{
                ((IWebViewPage)Context).JsProviderHandler(command);
            });         
        }
       

        public void CallJsInWebView(string jsCode)
        {
            // The null callback discards the script's result.
            WebView.EvaluateJavascript(jsCode, null);
		}
    }
}

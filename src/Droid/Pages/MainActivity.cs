/*
 * Hosts the app's single WebView. On creation it resolves the page's services from the Ninject
 * container, configures the WebView, and attaches the chrome and view clients and the JavaScript
 * bridge. It then loads the web client URL. Commands from page scripts arrive in
 * JsProviderHandler, which updates the user, push registration, downloads and dialogs.
 * OnActivityResult completes the file chooser that AppWebChromeClient started, using the callback
 * and camera URI that the clients and FileProvider left on this activity.
 */
using System.IO;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net.Http;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Webkit;
using MobileTH.Core.Components;
using MobileTH.Core.Constants;
using MobileTH.Droid.Interfaces;
using Ninject;
using Ninject.Parameters;
using System;
using System.Linq;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using MobileTH.Core.Models;
using MobileTH.Droid.Components;
using Newtonsoft.Json;
using IPage = MobileTH.Core.Interfaces.IPage;

namespace MobileTH.Droid.Pages
{
    [Activity(MainLauncher = true, Icon = "@drawable/icon", Exported = true, Theme = "@android:style/Theme.Black.NoTitleBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class MainActivity : Activity, Core.Interfaces.IWebViewPage, Droid.Interfaces.IWebViewPage
    {
        /// <summary>
        /// Set to the newest instance in OnCreate, giving static access to the running activity.
        /// </summary>
        public static MainActivity Activity { get; set; }
        protected WebView MainWebView { get; set; }
        private Core.Interfaces.IPush Push { get; set; }
        private Boolean webViewIsLoaded { get; set; }
        public Core.Interfaces.IUser User { get; set; }
        public Core.Interfaces.IPreloader Preloader { get; set; }
        public Core.Interfaces.IJsProvider JsProvider { get; set; }
        public Core.Interfaces.IFileProvider<Java.IO.File> FileProvider { get; set; }
        public Core.Interfaces.IFileLoader FileLoader { get; set; }
        public Core.Interfaces.IMessage Message { get; set; }
        public Core.Interfaces.IDialog Dialog { get; set; }
        /// <summary>
        /// The pending WebView file chooser callback, set by AppWebChromeClient and cleared after
        /// each activity result.
        /// </summary>
        public IValueCallback UploadFileCallback { get; set; }
        public Core.Interfaces.IAppUninstall AppUninstall { get; set; }
        /// <summary>
        /// The camera output URI set by FileProvider.OpenFileChoiser; it is returned when the
        /// camera result carries no data.
        /// </summary>
        public Android.Net.Uri LastCameraPhotoFileUri { get; set; }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Activity = this;


            SetContentView(Resource.Layout.Main);
            MainWebView = FindViewById<WebView>(Resource.Id.MainWebView);

            // ConstructorArgument names must match the implementations' constructor parameter
            // names. User is resolved before FileProvider, and FileProvider before FileLoader,
            // because each is passed to the next.
            Push = App.Container.Get<Core.Interfaces.IPush>(new ConstructorArgument("context", this));
            Preloader = App.Container.Get<Core.Interfaces.IPreloader>(new ConstructorArgument("page", this));
            JsProvider = App.Container.Get<Core.Interfaces.IJsProvider>(new ConstructorArgument("webView", MainWebView));
            User = App.Container.Get<Core.Interfaces.IUser>();
            FileProvider = App.Container.Get<Core.Interfaces.IFileProvider<Java.IO.File>>(new ConstructorArgument("user", User), new ConstructorArgument("page", this));
            FileLoader = App.Container.Get<Core.Interfaces.IFileLoader>(new ConstructorArgument("page", this), new ConstructorArgument("fileProvider", FileProvider));
            Message = App.Container.Get<Core.Interfaces.IMessage>(new ConstructorArgument("page", this));
            Dialog = App.Container.Get<Core.Interfaces.IDialog>(new ConstructorArgument("page", this));
            AppUninstall = App.Container.Get<Core.Interfaces.IAppUninstall>(new ConstructorArgument("page", this));

            var buildData = Application.Context.ApplicationContext.PackageManager.GetPackageInfo(Application.Context.ApplicationContext.PackageName, 0);

            MainWebView.Settings.JavaScriptEnabled = true;
            MainWebView.Settings.AllowFileAccess = true;
            MainWebView.Settings.DomStorageEnabled = true;
            MainWebView.Settings.AllowFileAccessFromFileURLs = true;
            MainWebView.Settings.AllowUniversalAccessFromFileURLs = true;
            MainWebView.Settings.JavaScriptCanOpenWindowsAutomatically = true;
            // Each request then carries the app's version name and package in its user agent.
            MainWebView.Settings.UserAgentString = MainWebView.Settings.UserAgentString + " (AppInfo:" + buildData.VersionName + "-" + buildData.PackageName + ")";

            MainWebView.SetWebChromeClient(new AppWebChromeClient(this));
            MainWebView.SetWebViewClient(new AppWebViewClient(this));

            MainWebView.AddJavascriptInterface(JsProvider, "external");
            // Removing a handler before adding it keeps a single subscription per handler if this
            // setup runs again on the same WebView.
            MainWebView.Download -= OnFileDownload;
            MainWebView.Download += OnFileDownload;
            MainWebView.KeyPress -= OnBackButtonPress;
            MainWebView.KeyPress += OnBackButtonPress;
            checkpermission();

            var loadUrl = Config.Urls.WebClient;
            // A "page" extra is appended to the web client URL. When extras exist without that
            // key, GetString returns null and the URL stays unchanged.
            if (this.Intent.Extras != null)
                loadUrl += this.Intent.Extras.GetString("page");

            // A fresh WebView's Url is null, so the first creation always loads.
            if (MainWebView.Url != loadUrl)
            {
                MainWebView.LoadUrl(loadUrl);
            }
        }
    
    private void OnBackButtonPress(object sender, View.KeyEventArgs e)
        {
            // Every Back event, both down and up, is marked handled so the system does not close
            // the activity; other keys pass through.
            e.Handled = e.KeyCode == Keycode.Back;
            if (e.KeyCode == Keycode.Back && e.Event.Action == KeyEventActions.Down)
            {
                // Acts only on key down: it steps back in WebView history, or on the first page
                // asks to exit and calls App.Stop on OK.
                if (MainWebView.CanGoBack())
                {
                    MainWebView.GoBack();
                }
                else
                {
                    Dialog.ConfirmShowAsync(I18N.Main.ExitAnswer, () =>
                    {
                        App.Stop();
                    }, null).Start();
                }
            }
        }

        private void OnFileDownload(object sender, DownloadEventArgs e)
        {
            var fileName = "noFileName.dat";
            var uri = new Uri(e.Url);
            // For example, ?id=5&fileName=a.pdf loses the ?, splits into id=5 and fileName=a.pdf,
            // takes the first part containing fileName and keeps the text after its last =, giving
            // a.pdf. A URL without fileName keeps noFileName.dat.
            if (!string.IsNullOrEmpty(uri.Query) && uri.Query.IndexOf("fileName=", StringComparison.OrdinalIgnoreCase) > -1)
            {
                fileName = uri.Query.Substring(1)
                    .Split('&')
                    .FirstOrDefault(x => x.Contains("fileName", StringComparison.OrdinalIgnoreCase))
                    ?.Split('=')
                       .Last();
            }

            // Starts the cold task that asks the user before downloading.
            FileLoader.SaveFileAsynсWithPromtAsync(e.Url, fileName).Start();
        }

        /// <summary>
        /// An async void method has no caller to observe failures, so the try block sends every
        /// exception, including those from awaited calls, to the exception handler.
        /// </summary>
        public async void JsProviderHandler(JsProviderCommand command)
        {
            try
            {
                switch (command.Name)
                {
                    case JsProviderEventName.ChangeTokenApi:
                        User.AccessToken = command.Params.ToString();
                        break;
                    case JsProviderEventName.WindowLoad:
                        Preloader.HidePreloaderFullScreenAsync().Start();
                        break;
                    case JsProviderEventName.ChangeUserDomainName:
                        User.DomainName = command.Params.ToString();
                        await Push.RegisterAsync(new[] { User.DomainName });
                        break;
                    case JsProviderEventName.Quit:
                        User.DomainName = null;
                        User.AccessToken = null;
                        // ContinueWith runs once unregistration ends in any state, so the app
                        // stops even if unregistering fails.
                        await Push.UnRegisterAllAsync().ContinueWith((e) => { App.Stop(); });
                        break;
                    case JsProviderEventName.DownloadFile.Name:
                        // Params holds JSON here and is deserialized into the command's class
                        // before the download starts.
                        var file = JsonConvert.DeserializeObject<JsProviderEventName.DownloadFile.Class>(command.Params.ToString());
                        await FileLoader.SaveFileAsync(file.Url, file.Name);
                        break;
                    case JsProviderEventName.Messages.Name:
                        var message = JsonConvert.DeserializeObject<JsProviderEventName.Messages.Class>(command.Params.ToString());
                        switch (message.Type)
                        {
                            case JsProviderEventName.Messages.Types.Confirm:
                                Dialog.ConfirmShowAsync(message.Message).Start();
                                break;
                            case JsProviderEventName.Messages.Types.Alert:
                                Dialog.AlertShowAsync(message.Message).Start();
                                break;
                            case JsProviderEventName.Messages.Types.Promt:
                                Dialog.PromtShowAsync(message.Message).Start();
                                break;
                        }
                        break;
                    case JsProviderEventName.Alert:
                        Dialog.AlertShowAsync(command.Params.ToString()).Start();
                        break;
                    case JsProviderEventName.AppUninstall:
                        CheckForApp();
                        break;
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.Handling(e);
            }
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            Android.Net.Uri[] results = null;
            // Results are built only for request code 1 with an OK result while a chooser is
            // pending. Any other result leaves them null, which the WebView treats as a cancelled
            // choice.
            if (UploadFileCallback != null)
            {
                if (requestCode == 1 && resultCode == Result.Ok)
                {
                    // A camera capture written to the extra-output URI returns no data, so the
                    // stored camera URI is used instead.
                    if (data == null)
                    {
                        results = new Android.Net.Uri[] { LastCameraPhotoFileUri };
                    }
                    else
                    {
                        // ClipData is present when several files were chosen; otherwise the single
                        // URI is in Data.
                        if (data.ClipData == null)
                        {
                            results = new Android.Net.Uri[] { data.Data };
                        }
                        else
                        {
                            results = new Android.Net.Uri[data.ClipData.ItemCount];
                            for (int i = 0; i < data.ClipData.ItemCount; i++)
                                results[i] = data.ClipData.GetItemAt(i).Uri;
                        }
                    }
                }
            }

            try
            {
                UploadFileCallback?.OnReceiveValue(results);
            }
            catch (Exception e)
            {
                ExceptionHandler.Handling(e);
            }
            // Both are cleared after every result, so a later result, such as from the uninstall
            // or store screen, is not sent to a finished chooser.
            UploadFileCallback = null;
            LastCameraPhotoFileUri = null;

            base.OnActivityResult(requestCode, resultCode, data);
        }

        public void CheckForApp()
        {
            // If the package opened by InstallAppAsync is missing, the user is sent to install it.
            // Only once it is present is the package removed by UninstallAppAsync checked and its
            // removal offered.
            if (!AppUninstall.AppIsInstalled("com.mobilethr.release"))
            {
                Dialog.AlertShowAsync("Для продолжения работы необходимо скачать новую версию приложения THR4.Mobile из Google Play", () => { AppUninstall.InstallAppAsync(); }).Start();
            }
            else if (AppUninstall.AppIsInstalled("com.mobileth.release"))
            {
                Dialog.AlertShowAsync("Для продолжения работы необходимо удалить старую версию приложения THR4.Mobile", () => { AppUninstall.UninstallAppAsync(); }).Start();
            }
        }
        private void checkpermission()
        {
            // Camera permission is requested at start with code 1. OnRequestPermissionsResult only
            // calls the base method, so a denial has no further effect here.
            if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.Camera) != Permission.Granted)
            {
                ActivityCompat.RequestPermissions(this, new[] { Android.Manifest.Permission.Camera }, 1);
            }
        }
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
    }
}

/*
 * Tests of downloads, saved files, the upload file chooser and uploads to the portal. Each test
 * starts the app on a fresh device folder and answers its HTTP calls with the one-response test
 * Server. It then checks the files under Host.Dir, the requests the server got, the popups and
 * dialogs shown and the intents started. Download raises the WebView's download event and accepts
 * the confirmation. The chooser tests complete the started intent with SendActivityResult under
 * the request code it used.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Provider;
using Android.Webkit;
using MobileTH.Core.Enums;
using MobileTH.Core.Interfaces;
using MobileTH.Core.Models;
using MobileTH.Droid;
using MobileTH.Droid.Pages;
using Newtonsoft.Json.Linq;
using Ninject;
using Xunit;
using Uri = Android.Net.Uri;

namespace MobileTH.Tests
{
    public class FileTests
    {
        /// <summary>
        /// Start of the error popup text for a failed save; the tests match popups by this prefix.
        /// </summary>
        const string CouldNotSave = "Не удалось сохранить файл. Причина: ";

        class Callback : IValueCallback
        {
            /// <summary>
            /// Starts as "none" so a test can tell a null handed over by the app from no call at
            /// all.
            /// </summary>
            public object Value = "none";

            public void OnReceiveValue(object value) => Value = value;
        }

        static void Download(MainActivity activity, string url)
        {
            activity.WebView().RaiseDownload(url);
            Host.Dialog("Хотите скачать файл?").Press(DialogButtonType.Positive);
        }

        [Fact]
        public void FileDownload()
        {
            using var server = new Server(200, Encoding.UTF8.GetBytes("%PDF"));
            var activity = Host.Start();
            activity.Notify("{\"Name\":\"ChangeTokenApi\",\"Params\":\"t9\"}");
            // The old content already in Download/report.pdf lets the test show that a download
            // replaces an existing file.
            var saved = Path.Combine(Directory.CreateDirectory(Path.Combine(Host.Dir, "Download")).FullName, "report.pdf");
            File.WriteAllText(saved, "old");

            Download(activity, server.Url + "files/1?id=1&fileName=report.pdf");
            Host.Dialog("Открыть скачанный файл?").Press(DialogButtonType.Positive);

            Assert.Equal("%PDF", File.ReadAllText(saved));
            // Single also proves the app sent exactly one request, and that request must carry the
            // token set by ChangeTokenApi above.
            Assert.Equal("Bearer t9", server.Requests.Single().Authorization);
            Assert.Contains("popup shown: Скачиваем файл", Host.Shown);
            Host.Until(() => Host.Shown.Contains("popup dismissed: Скачиваем файл"));
            // Until keeps polling while no intent has been started, because SingleOrDefault then
            // gives (null, null), which is the default value it waits past.
            var (chooser, _) = Host.Until(() => Host.Intents.SingleOrDefault());
            var view = (Intent)chooser.Extras.Get(Intent.ExtraIntent);
            Assert.Equal(Intent.ActionView, view.Action);
            // The viewer gets the file through a content URI of the app's file provider, with the
            // type taken from the .pdf extension.
            Assert.Equal(("content://com.mobileth.beta.fileprovider/Download/report.pdf", "application/pdf"), (view.Data.ToString(), view.Type));
        }

        /// <summary>
        /// In the second case the server succeeds, but the name climbs out of Download; x.txt at
        /// the device root is where such a file would land.
        /// </summary>
        [Theory]
        [InlineData(404, "?fileName=report.pdf", "Download/report.pdf")]
        [InlineData(200, "?fileName=../x.txt", "x.txt")]
        public void Failed_download_shows_a_red_popup_and_saves_nothing(int status, string query, string path)
        {
            using var server = new Server(status, Encoding.UTF8.GetBytes("data"));
            var activity = Host.Start();

            Download(activity, server.Url + "f" + query);

            // The red colour is checked on the popup's view tagged Container.
            Assert.Equal("#cd5c5c", Host.Popup(CouldNotSave).ContentView.FindViewWithTag("Container").BackgroundColor.ToString());
            Assert.False(File.Exists(Path.Combine(Host.Dir, path)));
        }

        [Fact]
        public void Download_without_a_file_name_is_saved_as_noFileName_dat()
        {
            using var server = new Server(200, Encoding.UTF8.GetBytes("data"));
            var activity = Host.Start();

            Download(activity, server.Url + "f?id=1");

            Host.Dialog("Открыть скачанный файл?");
            Assert.True(File.Exists(Path.Combine(Host.Dir, "Download", "noFileName.dat")));
        }

        [Fact]
        public async Task SaveAFile()
        {
            Host.Start();
            var files = App.Container.Get<IFileProvider<Java.IO.File>>();

            var local = await files.SaveFileAsync(Encoding.UTF8.GetBytes("a"), "a.txt");
            // Without a folder argument the file goes to files, and with Downloads it goes to
            // Download, as the assertions below expect.
            var download = await files.SaveFileAsync(Encoding.UTF8.GetBytes("b"), "a.txt", DefaultFoldersEnum.Downloads);

            Assert.Equal((Path.Combine(Host.Dir, "files", "a.txt"), "a"), (local.Path, File.ReadAllText(local.Path)));
            Assert.Equal((Path.Combine(Host.Dir, "Download", "a.txt"), "b"), (download.Path, File.ReadAllText(download.Path)));
        }

        [Fact]
        public async Task Save_file_refuses_an_existing_file_a_path_outside_the_folder_and_a_folder_without_handler()
        {
            Host.Start();
            var files = App.Container.Get<IFileProvider<Java.IO.File>>();
            await files.SaveFileAsync(Encoding.UTF8.GetBytes("a"), "a.txt");

            // Three refusals: the existing a.txt with replaceIfExists false, a name that leaves
            // the folder, and SharedFolder, which has no handler and must throw
            // NotImplementedException.
            await Assert.ThrowsAnyAsync<Exception>(() => files.SaveFileAsync(Encoding.UTF8.GetBytes("b"), "a.txt", replaceIfExists: false));
            await Assert.ThrowsAnyAsync<Exception>(() => files.SaveFileAsync(Encoding.UTF8.GetBytes("b"), "../b.txt"));
            await Assert.ThrowsAsync<NotImplementedException>(() => files.SaveFileAsync(Encoding.UTF8.GetBytes("b"), "c.txt", DefaultFoldersEnum.SharedFolder));

            // None of the refused calls may have changed the first file or written outside the
            // files folder.
            Assert.Equal("a", File.ReadAllText(Path.Combine(Host.Dir, "files", "a.txt")));
            Assert.False(File.Exists(Path.Combine(Host.Dir, "b.txt")));
        }

        [Fact]
        public void FileChooserForUploads()
        {
            var activity = Host.Start();
            var webView = activity.WebView();
            var callback = new Callback();
            var picked = Uri.Parse("content://media/1");

            // True tells the WebView that the app has taken the callback and will answer it.
            Assert.True(webView.WebChromeClient.OnShowFileChooser(webView, callback, null));

            var (chooser, requestCode) = Host.Intents.Single();
            // The chooser runs under request code 1, which SendActivityResult below must reuse.
            Assert.Equal(1, requestCode);
            var content = (Intent)chooser.Extras.Get(Intent.ExtraIntent);
            Assert.Equal((Intent.ActionGetContent, "*/*", true), (content.Action, content.Type, content.Extras.Get(Intent.ExtraAllowMultiple)));
            Assert.Equal(new[] { "image/*", "application/pdf" }, content.Extras.Get(Intent.ExtraMimeTypes));
            // A camera capture is offered beside the content picker, as the chooser's only initial
            // intent.
            Assert.Equal(MediaStore.ActionImageCapture, Assert.Single((Intent[])chooser.Extras.Get(Intent.ExtraInitialIntents)).Action);
            var data = new Intent(Intent.ActionGetContent);
            data.SetData(picked);
            activity.SendActivityResult(1, Result.Ok, data);

            // One picked item comes back as a one-element Uri array, and the app drops its stored
            // callback afterwards.
            Assert.Equal(new[] { picked }, callback.Value);
            Assert.Null(activity.UploadFileCallback);
        }

        [Theory]
        [InlineData(Result.Ok, true, "content://media/1,content://media/2")]
        [InlineData(Result.Ok, false, "camera")]
        [InlineData(Result.Canceled, false, null)]
        public void File_chooser_hands_several_uris_the_camera_photo_or_null_on_cancel(Result result, bool several, string expected)
        {
            var activity = Host.Start();
            var webView = activity.WebView();
            var callback = new Callback();
            webView.WebChromeClient.OnShowFileChooser(webView, callback, null);
            // The camera's output URI is read from the capture intent the app built.
            var camera = ((Intent[])Host.Intents.Single().Intent.Extras.Get(Intent.ExtraInitialIntents))[0].Extras.Get(MediaStore.ExtraOutput);
            // Several picks arrive as ClipData; the single-pick case sends no data, so the app
            // must fall back to the camera URI.
            var data = several ? new Intent(Intent.ActionGetContent) { ClipData = new ClipData(Uri.Parse("content://media/1"), Uri.Parse("content://media/2")) } : null;

            activity.SendActivityResult(1, result, data);

            // Traced through the cases: Ok with ClipData gives both URIs joined by a comma, Ok
            // with no data gives the camera URI, and Canceled gives null. A callback that is never
            // called keeps "none" and fails the cast.
            Assert.Equal(expected?.Replace("camera", camera.ToString()), callback.Value == null ? null : string.Join(",", (Uri[])callback.Value));
            Assert.Null(activity.UploadFileCallback);
        }

        [Fact]
        public async Task UploadToTheServer()
        {
            using var server = new Server(200, Encoding.UTF8.GetBytes("\"stored/7\""));
            var activity = Host.Start();
            activity.Notify("{\"Name\":\"ChangeTokenApi\",\"Params\":\"t12\"}");
            var file = new FileToStorage { TreeId = "1", FileName = "a.pdf", FileDescriptionId = "2", FileComment = "c", FileBase64 = "QUJD" };

            var answer = await App.Container.Get<IFileLoader>().UploadFileToServerAsync(server.Url + "put", file);

            // The server sends a JSON string literal, and the answer is its content without the
            // quotes.
            Assert.Equal("stored/7", answer);
            var (authorization, body) = server.Requests.Single();
            Assert.Equal("Bearer t12", authorization);
            // The request body must be the model serialized as JSON, with the same property
            // values.
            Assert.True(JToken.DeepEquals(JObject.FromObject(file), JObject.Parse(body)));
        }

        [Fact]
        public async Task Upload_error_shows_a_red_popup_and_returns_null()
        {
            using var server = new Server(500, Encoding.UTF8.GetBytes("\"failed\""));
            Host.Start();

            var answer = await App.Container.Get<IFileLoader>().UploadFileToServerAsync(server.Url + "put", new FileToStorage());

            Assert.Null(answer);
            Assert.Equal("#cd5c5c", Host.Popup("Could not upload the file").ContentView.FindViewWithTag("Container").BackgroundColor.ToString());
        }
    }
}

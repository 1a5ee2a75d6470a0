/*
 * Downloads a file into the public Downloads folder and then offers to open it in an app the user
 * picks. It also uploads files through the shared file provider. SaveFileAsync wraps the provider
 * calls with the preloader, an error message and the open-file question.
 * SaveFileAsynсWithPromtAsync asks first and then runs SaveFileAsync. Upload failures are reported
 * to the user and returned as null.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Webkit;
using AndroidX.Core.App;
using MobileTH.Core.Components;
using MobileTH.Core.Enums;
using MobileTH.Core.Exceptions;
using MobileTH.Core.Interfaces;
using MobileTH.Core.Models;
using Uri = Android.Net.Uri;

namespace MobileTH.Droid.Components
{
    public class FileLoader : IFileLoader
    {
        private IFileProvider<Java.IO.File> FileProvider { get; }
        private IPage Page { get; }

        public FileLoader(IPage page, IFileProvider<Java.IO.File> fileProvider)
        {
            Page = page;
            FileProvider = fileProvider;
        }

        public async Task SaveFileAsync(string url, string fileName)
        {
            Java.IO.File storageFile;
            var activity = (Activity)Page;

            // The preloader task is started without awaiting; the finally block hides it whether
            // the download and save succeed or fail.
            Page.Preloader.ShowPreloaderFullScreenAsync(I18N.File.DownloadFile).Start();
            try
            {
                var fileData = await FileProvider.DownloadFileFromServerAsync(url);
                storageFile = await FileProvider.SaveFileAsync(fileData, fileName, DefaultFoldersEnum.Downloads, replaceIfExists: true);
            }
            catch (Exception e)
            {
                // On failure the user sees the exception message, and the method returns before
                // the open-file question is asked.
                Page.Message.ShowMessageAsync(string.Format(I18N.File.CouldNotSaveFile, e.Message), MessageTypesEnum.Error).Start();
                return;
            }
            finally
            {
                Page.Preloader.HidePreloaderFullScreenAsync().Start();
            }

            activity.RunOnUiThread(() =>
            {
                Page.Dialog.ConfirmShowAsync(I18N.File.OpenDownloadedFileQuestion, () =>
                {
                    // From API 24, a file: URI passed to another app throws, so the file is shared
                    // as a content URI from the FileProvider authority made of the package name
                    // plus ".fileprovider".
                    var photoURI = int.Parse(Build.VERSION.Sdk) >= 24 ? AndroidX.Core.Content.FileProvider.GetUriForFile(activity, activity.PackageName + ".fileprovider", storageFile) : Uri.FromFile(storageFile);
                    // The MIME type is taken from the URI's extension, so an unknown extension
                    // gives a null type.
                    var type = MimeTypeMap.Singleton.GetMimeTypeFromExtension(MimeTypeMap.GetFileExtensionFromUrl(photoURI.ToString()));
                    var intent = new Intent(Intent.ActionView);
                    intent.SetDataAndType(photoURI, type);
                    intent.AddFlags(ActivityFlags.GrantReadUriPermission);

                    var chooserIntent = Intent.CreateChooser(intent, I18N.Main.SelectApp);
                    // The read grant is also set on the chooser so that the app picked from it can
                    // read the content URI.
                    chooserIntent.AddFlags(ActivityFlags.GrantReadUriPermission);
                    activity.StartActivity(chooserIntent);
                }, null).Start();
            });
        }

        public Task SaveFileAsynсWithPromtAsync(string url, string fileName, string promt = "")
        {
            // A null or empty prompt falls back to the default download question.
            promt = string.IsNullOrEmpty(promt) ? I18N.File.DoYouDownloadFileQuestion : promt;
            var activity = (Activity) Page;
            return new Task(() => activity.RunOnUiThread(() =>
            {
                new AlertDialog.Builder(activity)
                    .SetMessage(promt)
                    .SetPositiveButton(I18N.Main.Download, async (sender, args) =>
                    {
                        await SaveFileAsync(url, fileName);
                    })
                    .SetNegativeButton(I18N.Main.Cancel, (sender, args) => { })
                    .SetCancelable(false)
                    .Show();
            }));
        }

        public async Task<string> UploadFileToServerAsync(string url, FileToStorage file)
        {
            try
            {
                // Returns the server's reply string. A ServiceException is shown to the user, any
                // other exception goes to the handler, and both paths return null.
                return await FileProvider.UploadFileToServerBase64Async(url, file);
            }
            catch (ServiceException e)
            {
                Page.Message.ShowMessageAsync(e.Message, MessageTypesEnum.Error).Start();
            }
            catch (Exception e)
            {
                ExceptionHandler.HandlingAsync(e);
            }
            return null;
        }
    }
}

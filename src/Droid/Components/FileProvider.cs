/*
 * Writes byte arrays as files to the app's external files folder or to the public Downloads
 * folder, refusing names that resolve outside that folder. It also opens a chooser that offers
 * both picking files and taking a photo. The photo's target URI is stored on the page, so
 * MainActivity.OnActivityResult can return it when the camera hands back no data.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Provider;
using MobileTH.Core.Enums;
using MobileTH.Core.Interfaces;
using MobileTH.Core.Models;
using Environment = Android.OS.Environment;
using File = Java.IO.File;

namespace MobileTH.Droid.Components
{
    public class FileProvider : Core.Components.FileProvider, Core.Interfaces.IFileProvider<File>
    {
        private Interfaces.IWebViewPage Page { get; set; }


        public FileProvider(IUser user, Interfaces.IWebViewPage page) : base(user)
        {
            Page = page;
        }

        public async Task<File> SaveFileAsync(byte[] file, string path, DefaultFoldersEnum folder = DefaultFoldersEnum.Local,
            bool replaceIfExists = true)
        {
            File folderPath = ((Android.App.Activity)Page).GetExternalFilesDir(null);
            if (folder == DefaultFoldersEnum.Downloads)
            {
                folderPath = Environment.GetExternalStoragePublicDirectory(Environment.DirectoryDownloads);
            }
            else if (folder != DefaultFoldersEnum.Local)
            {
                throw new NotImplementedException("No handlers were found for the specified directory");
            }

            var fileInStorage = new File(folderPath, path);
            // Canonical paths resolve .. and links, and the added separator stops a sibling such
            // as Download2 from passing as inside Download. For example, ../a.txt in /x/Download
            // resolves to /x/a.txt, which lacks the /x/Download/ prefix, so the method throws.
            var folderCanonicalPath = folderPath.CanonicalPath.TrimEnd(File.SeparatorChar) + File.Separator;
            if (!fileInStorage.CanonicalPath.StartsWith(folderCanonicalPath, StringComparison.Ordinal))
            {
                throw new Exception("File " + path + " is outside the target folder");
            }
            if (fileInStorage.Exists() && !replaceIfExists)
            {
                throw new Exception("File " + fileInStorage.AbsolutePath + " already exists");
            }
            // FileOutputStream truncates an existing file, which is how replaceIfExists=true
            // overwrites it.
            using (var stream = new Java.IO.FileOutputStream(fileInStorage))
            {
                await stream.WriteAsync(file);
            }

            return fileInStorage;
        }

        public void OpenFileChoiser(List<string> fileExtensions, Dictionary<string, object> pivotedData, bool isMultiple = true)
        {
            var imageStorageDir = new Java.IO.File(
                Android.OS.Environment.GetExternalStoragePublicDirectory(
                    Android.OS.Environment.DirectoryPictures), getUniqueImageFileName(".jpg"));
            var photoURI = Android.Net.Uri.FromFile(imageStorageDir);

            var captureIntent = new Intent(MediaStore.ActionImageCapture);
            // The camera writes the photo to this URI, so the path is chosen before the chooser
            // opens.
            captureIntent.PutExtra(MediaStore.ExtraOutput, photoURI);
            Page.LastCameraPhotoFileUri = photoURI;

            var intent = new Intent(Intent.ActionGetContent);

            intent.SetType("*/*");
            intent.PutExtra(Intent.ExtraMimeTypes, fileExtensions.ToArray());
            intent.AddCategory(Intent.CategoryOpenable);
            intent.PutExtra(Intent.ExtraAllowMultiple, isMultiple);

            var chooserIntent = Intent.CreateChooser(intent, Core.Models.I18N.File.SelectFileOrPhoto);
            // The capture intent is offered next to the content pickers; request code 1 is the one
            // OnActivityResult turns into file results.
            chooserIntent.PutExtra(Intent.ExtraInitialIntents, new[] { captureIntent });

            ((Android.App.Activity)Page).StartActivityForResult(chooserIntent, 1);
        }


        private string getUniqueImageFileName(string fileExtension = ".jpg")
        {
            // Builds local time to the second in yyyy.MM.dd_HH-mm-ss form, then a random number
            // from 0 to 998, then the extension.
            return DateTime.Now.ToString("yyyy.MM.dd_HH-mm-ss") + (new Random().Next(0, 999)).ToString() + fileExtension;
        }
    }
}

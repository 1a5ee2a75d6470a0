/*
 * Platform file access typed by T, the type a saved file is returned as: uploads a FileToStorage
 * as base64 and returns the server's reply, downloads raw bytes, opens a file chooser and saves
 * bytes to a path.
 */
using System.Collections.Generic;
using MobileTH.Core.Models;
using System.Threading.Tasks;
using MobileTH.Core.Enums;

namespace MobileTH.Core.Interfaces
{
    public interface IFileProvider<T>
    {
        Task<string> UploadFileToServerBase64Async(string url, FileToStorage file);

        Task<byte[]> DownloadFileFromServerAsync(string url);

        void OpenFileChoiser(List<string> fileExtensions, Dictionary<string, object> pivotedData, bool isMultiple = true);

        /// <summary>
        /// By default writes into the Local folder and overwrites an existing file at the same
        /// path.
        /// </summary>
        Task<T> SaveFileAsync(byte[] file, string path, DefaultFoldersEnum folder = DefaultFoldersEnum.Local, bool replaceIfExists = true);
    }
}

/*
 * Contract for saving a file from a URL under a given name, optionally after a prompt, and
 * uploading a FileToStorage whose server response comes back as a string.
 */
using MobileTH.Core.Models;
using System.Threading.Tasks;
namespace MobileTH.Core.Interfaces
{
    public interface IFileLoader
    {
        Task SaveFileAsync(string url, string fileName);

        Task SaveFileAsynсWithPromtAsync(string url, string fileName,string promt = "");

        Task<string> UploadFileToServerAsync(string url, FileToStorage file);
    }
}

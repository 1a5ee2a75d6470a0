/*
 * Base class for moving files between the app and a server over HTTP, with each request
 * authenticated by the injected user's bearer token. Upload sends a FileToStorage as JSON and
 * returns the server's reply as a string, while download returns the raw response bytes. Both
 * create and dispose a fresh HttpClient per call and throw ServiceException on any non-success
 * status.
 */
using System.Net.Http;
using System.Threading.Tasks;
using MobileTH.Core.Exceptions;
using MobileTH.Core.Interfaces;
using MobileTH.Core.Models;
using Newtonsoft.Json;

namespace MobileTH.Core.Components
{
    public abstract class FileProvider
    {
        protected IUser User { get; set; }

        protected FileProvider(IUser user)
        {
            this.User = user;
        }

        public async Task<string> UploadFileToServerBase64Async(string url, FileToStorage file)
        {
            using (var client = new HttpClient())
            {
                // The token is read at call time, so a value stored after construction is still
                // used.
                client.DefaultRequestHeaders.Add("Authorization", "Bearer " + User.AccessToken);

                // The anonymous object fixes the JSON property names to these five.
                var stringPayload = JsonConvert.SerializeObject(new
                {
                    FileBase64 = file.FileBase64,
                    FileComment = file.FileComment,
                    FileDescriptionId = file.FileDescriptionId,
                    FileName = file.FileName,
                    TreeId = file.TreeId
                });

                var content = new StringContent(stringPayload, System.Text.Encoding.UTF8, "application/json");
                var response = await client.PostAsync(url, content);
                if (!response.IsSuccessStatusCode)
                {
                    throw new ServiceException(string.Format("Could not upload the file at {0}. Server returned {1} error code", url, response.StatusCode));
                }

                var json = await response.Content.ReadAsStringAsync();
                // The body must be a JSON string literal: a reply of "abc" with its quotes yields
                // abc.
                return JsonConvert.DeserializeObject<string>(json);
            }
        }

        public async Task<byte[]> DownloadFileFromServerAsync(string url)
        {
            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.Add("Authorization", "Bearer " + User.AccessToken);
                var message = await client.GetAsync(url);
                if (!message.IsSuccessStatusCode)
                {
                    throw new ServiceException(string.Format("Failed to download file by reference {0}. Server returned {1} error code", url, message.StatusCode));
                }
                return await message.Content.ReadAsByteArrayAsync();
            }
        }
    }
}

/*
 * Upload payload; FileProvider serializes these five properties into JSON under the same names.
 */
namespace MobileTH.Core.Models
{
    public class FileToStorage
    {
        public string TreeId { get; set; }
        public string FileName { get; set; }
        public string FileDescriptionId { get; set; }
        public string FileComment { get; set; }
        public string FileBase64 { get; set; }
    }
}

/*
 * Adds to the shared page contract a file provider that returns saved files as Java.IO.File.
 */
using MobileTH.Core.Interfaces;
using Java.IO;

namespace MobileTH.Droid.Interfaces
{
    public interface IPage : MobileTH.Core.Interfaces.IPage
    {
        IFileProvider<File> FileProvider { get; set; }
    }
}

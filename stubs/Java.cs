// Stand-in of the Java types of the Android host that the app uses.
using System.Threading.Tasks;

namespace Java.Lang
{
    public class Object : System.IDisposable
    {
        /// <summary>
        /// Does nothing, whereas Java.Lang.Object's Dispose releases its Java handle.
        /// </summary>
        public virtual void Dispose() { }
    }

    public class Exception : System.Exception
    {
    }
}

namespace Java.IO
{
    /// <summary>Wraps a path of this machine's file system.</summary>
    public class File : Java.Lang.Object
    {
        public static readonly char SeparatorChar = System.IO.Path.DirectorySeparatorChar;
        public static readonly string Separator = SeparatorChar.ToString();

        public File(string path) { Path = path; }

        public File(File parent, string child) : this(System.IO.Path.Join(parent.Path, child)) { }

        public string Path { get; }
        public string AbsolutePath => System.IO.Path.IsPathRooted(Path) ? Path : System.IO.Path.Join(System.IO.Directory.GetCurrentDirectory(), Path);
        /// <summary>
        /// Unlike Java's getCanonicalPath, this does not resolve symbolic links.
        /// </summary>
        public string CanonicalPath => System.IO.Path.GetFullPath(Path);

        public bool Exists() => System.IO.File.Exists(Path) || System.IO.Directory.Exists(Path);
    }

    public class FileOutputStream : Java.Lang.Object
    {
        readonly System.IO.FileStream stream;

        public FileOutputStream(File file) { stream = new System.IO.FileStream(file.Path, System.IO.FileMode.Create); }

        public Task WriteAsync(byte[] buffer) => stream.WriteAsync(buffer, 0, buffer.Length);

        public override void Dispose() => stream.Dispose();
    }
}

namespace Java.Net
{
    public class URI : Java.Lang.Object
    {
        readonly string uri;

        public URI(string uri) { this.uri = uri; }

        public override string ToString() => uri;
    }
}

namespace Java.Interop
{
    /// <summary>Names a method that page scripts call on a JavaScript interface.</summary>
    [System.AttributeUsage(System.AttributeTargets.Method)]
    public class ExportAttribute : System.Attribute
    {
        public ExportAttribute(string name) { Name = name; }

        public string Name { get; }
    }
}

/*
 * Names the events exchanged with the web page's JavaScript as string constants. DownloadFile and
 * Messages each pair their event name with a nested Class payload shape, and Messages.Types lists
 * the dialog kinds a Messages payload can request.
 */
using System;

namespace MobileTH.Core.Constants
{
    /// <summary>
    /// Declared as a struct but holds only constants and nested types, so it is used by name and
    /// never needs an instance.
    /// </summary>
    public struct JsProviderEventName
    {
        public const string ChangeTokenApi = "ChangeTokenApi";

        public const string WindowLoad = "WindowLoad";

        public const string LoadFiles = "LoadFiles";

        public const string ChangeUserDomainName = "ChangeUserDomainName";

        public class DownloadFile
        {
            public const string Name = "DownloadFile";

            public class Class
            {
                public string Name { get; set; }

                public string Url { get; set; }
            }
        }

        public class Messages
        {
            public const string Name = "Messages";

            public enum Types
            {
                Confirm,
                Alert,
                Promt,
            }

            public class Class
            {
                public Types Type { get; set; }

                public string Message { get; set; }
            }
        }

        public const string Quit = "Quit";
        public const string Alert = "Alert";
        public const string AppUninstall = "AppUninstall";
    }
}

/*
 * Nested static classes build endpoint URLs by concatenation, with each level appending its
 * segment to its parent's Base. PutFile therefore resolves to Base + "api/api/" + "FileTransport/"
 * + "PutFile2/". Push holds the notification hub connection string and hub name.
 */
namespace MobileTH.Core.Models
{
    public static class Config
    {
        public static string ConfigurationName => "Release";
        
        public static class Urls
        {
            public static string Base => "https://portal.example/";
            public static string WebClient => Base + "webclient/";

            public static class Api
            {
                /// <summary>
                /// Qualified as Config.Urls.Base because a bare Base here would name this property
                /// itself and recurse without end.
                /// </summary>
                private static string Base => Config.Urls.Base + "api/api/";

                public static class FileTransport
                {
                    private static string Base => Config.Urls.Api.Base + "FileTransport/";
                    public static string PutFile => Base + "PutFile2/";
                    public static string PutTempFile => Base + "PutTempFile/";
                    public static string GetFile => Base + "KillFile/";
                }
            }
        }

        public static class Push
        {
            public const string HubEndpoint = "Endpoint=sb://notifications.example/;SharedAccessKeyName=DefaultListenSharedAccessSignature;SharedAccessKey=YOUR_SHARED_ACCESS_KEY";
            public const string HubName = "mobileth";
        }
    }
}

/*
 * Groups the Russian user-facing strings into Main and File sections, reached statically as
 * I18N.Main.Ok and similar.
 */
namespace MobileTH.Core.Models
{
    public struct I18N
    {
        public struct Main
        {
            /// <summary>
            /// These are public static fields, not constants, so any code can reassign them at
            /// runtime; TryAgain alone is a get-only property.
            /// </summary>
            public static string ExitAnswer = "Вы действительно хотите выйти?";
            public static string Exit = "Выйти";
            public static string Ok = "OK";
            public static string Cancel = "Отмена";
            public static string Download = "Скачать";
            public static string SelectApp = "Выберите приложение";
            public static string CouldNotConnect = "Не удалось установить соединение. Пожалуйста проверьте наличие Интернета";
            public static string TryAgain => "Попробовать снова";
        }

        public struct File
        {
            public static string SelectFileOrPhoto = "Выберите файл или сделайте фото";
            /// <summary>
            /// Format string: string.Format fills {0} with the failure reason.
            /// </summary>
            public static string CouldNotSaveFile = "Не удалось сохранить файл. Причина: {0}";
            public static string DownloadFile = "Скачиваем файл";
            public static string OpenDownloadedFileQuestion = "Открыть скачанный файл?";
            public static string OpenFile = "Открыть файл";
            public static string DoYouDownloadFileQuestion = "Хотите скачать файл?";
        }
    }
}

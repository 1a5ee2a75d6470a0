/*
 * Severity of a message shown through IMessage; numbering starts at 1.
 */
namespace MobileTH.Core.Enums
{
    public enum MessageTypesEnum
    {
        Success = 1,
        Warning = 2,
        Info = 3,
        Error = 4
    }
}

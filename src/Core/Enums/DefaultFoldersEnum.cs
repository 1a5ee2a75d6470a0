/*
 * Folders a saved file can target; values start at 1, so default(DefaultFoldersEnum) matches none.
 */
namespace MobileTH.Core.Enums
{
    public enum DefaultFoldersEnum
    {
        Local = 1,
        SharedFolder = 2,
        Downloads = 3
    }
}

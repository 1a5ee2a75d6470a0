/*
 * Static class whose parameterless Create method has an empty body.
 */
namespace MobileTH.Core
{
    public static class Notification
    {
        public static void Create()
        {

        }
    }
}

/*
 * Static exception sinks; the asynchronous variant holds a Russian user-facing error text in a
 * local.
 */
using System;

namespace MobileTH.Core.Components
{
    public static class ExceptionHandler
    {
        public static void Handling(Exception e)
        {
        }

        public static async void HandlingAsync(Exception e)
        {
            var message = "Возникла ошибка. \nМы уже работаем над ее устранением";
        }
    }
}

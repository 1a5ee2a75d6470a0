/*
 * Contract for confirm, alert and prompt dialogs; every callback is optional, and the prompt
 * callback receives the entered string.
 */
using System;
using System.Threading.Tasks;

namespace MobileTH.Core.Interfaces
{
    public interface IDialog
    {
        Task ConfirmShowAsync(String message, Action callbackOk = null, Action callbackCancel = null);

        Task AlertShowAsync(string message, Action callback = null);

        Task PromtShowAsync(string message, Action<string> callback = null);
    }
}

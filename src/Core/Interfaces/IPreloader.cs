/*
 * Contract for showing a full-screen loading overlay with a message, and for hiding it.
 */
using System.Threading.Tasks;

namespace MobileTH.Core.Interfaces
{
    public interface IPreloader
    {
        Task ShowPreloaderFullScreenAsync(string message = "Идет загрузка");
        Task HidePreloaderFullScreenAsync();
    }
}

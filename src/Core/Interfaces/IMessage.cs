/*
 * Contract for showing a text message styled by its MessageTypesEnum severity.
 */
using MobileTH.Core.Enums;
using System.Threading.Tasks;

namespace MobileTH.Core.Interfaces
{
    public interface IMessage
    {
        Task ShowMessageAsync(string message, MessageTypesEnum type);
    }
}

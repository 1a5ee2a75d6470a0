/*
 * Contract for push registration under a set of tags and for removing it.
 */
using System.Threading.Tasks;

namespace MobileTH.Core.Interfaces
{
    public interface IPush
    {
        Task RegisterAsync(string[] tags);

        Task UnRegisterAllAsync();
    }
}

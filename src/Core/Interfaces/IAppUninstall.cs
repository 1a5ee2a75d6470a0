/*
 * Contract for installing and uninstalling the app and checking whether a given package name is
 * installed.
 */
using System.Threading.Tasks;

namespace MobileTH.Core.Interfaces
{
    public interface IAppUninstall
    {
        Task UninstallAppAsync();

        Task InstallAppAsync();

        bool AppIsInstalled(string packageName);
    }
}

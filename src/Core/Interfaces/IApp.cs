/*
 * Contract for stopping the running app through a single Stop call.
 */
namespace MobileTH.Core.Interfaces
{
    public interface IApp
    {
        void Stop();
    }
}

/*
 * Contract for a service that loads and unloads child hosts.
 */
namespace GARVANEX.Common.Hosting
{
    public interface IChildHostsLoaderService
    {
        void LoadChildHosts();
        void UnloadChildHosts();
    }
}

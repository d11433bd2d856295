using CommonComponents.GenericHost;
using CommonComponents.Shared;

namespace GARVANEX.Common.Hosting.Strategies
{
    /// <summary>
    /// Стратегия загрузки дочерних хостов, перечисленных в роль-профиле, при активации хоста и их
    /// выгрузки при деактивации.
    /// </summary>
    public class LoadChildHostsStrategy
    {
        [PreHandler("ApplicationHost.Activate")]
        public void LoadChildHosts(IStrategyContext context)
        {
            IChildHostsLoaderService loader = new ChildHostsLoaderService();
            Host.Services.Add<IChildHostsLoaderService>(loader);
            loader.LoadChildHosts();
        }

        [PreHandler("ApplicationHost.Deactivate")]
        public void UnloadChildHosts(IStrategyContext context)
        {
            Host.Services.Get<IChildHostsLoaderService>().UnloadChildHosts();
        }
    }
}

using System;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Providers;
using CommonComponents.Uc.SubsystemProvider;
using Microsoft.Practices.CompositeUI;

namespace GARVANEX.Configuration.Admin
{
    /// <summary>
    /// Провайдер подсистемы администрирования конфигурации: корневой WorkItem со службами подсистемы и
    /// дерево задач "Служебные".
    /// </summary>
    public sealed class SubsystemInstanceProvider : SubsystemInstanceProviderBase
    {
        public SubsystemInstanceProvider(SubsystemInstanceInfoContext instanceInfo) : base(instanceInfo) { }

        public override Type RootWorkItemType
        {
            get { return typeof(RootWorkItem); }
        }

        protected override ISubsystemNavigationNodesProvider CreateTaskTreeProvider(WorkItem subsystemWorkItem, SubsystemInstanceInfoContext instanceInfo, IFavoriteStorage favoriteStorage)
        {
            return new SubsystemNavigationNodesProvider(subsystemWorkItem, instanceInfo, favoriteStorage);
        }
    }
}

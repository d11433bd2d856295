using System.Collections.Generic;
using System.Linq;
using CommonComponents.Shared;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Providers;
using Microsoft.Practices.CompositeUI;

namespace CommonComponents.Uc.SubsystemProvider
{
	/// <summary>
	/// Дерево задач подсистемы из узлов <see cref="SubsystemNavigationNodeContext"/>: наследник строит корень
	/// и обрабатывает выбор листа.
	/// </summary>
	public abstract class SubsystemNavigationNodesProviderBase : ISubsystemNavigationNodesProvider
	{
		protected SubsystemNavigationNodesProviderBase(WorkItem workItem, SubsystemInstanceInfoContext instanceInfo, IFavoriteStorage favoriteStorage)
		{
			WorkItem = workItem;
			InstanceInfo = instanceInfo;
			FavoriteStorage = favoriteStorage;
		}

		protected WorkItem WorkItem { get; private set; }

		protected SubsystemInstanceInfoContext InstanceInfo { get; private set; }

		protected IFavoriteStorage FavoriteStorage { get; private set; }

		public abstract string[] GetSupportedNavigationNodeSources();

		protected abstract SubsystemNavigationNodeContext GetRootNavigationNode(IDataContext connectionContext, string source);

		protected abstract IDataContext NavigateEventHandler(IDataContext connectionContext, SubsystemNavigationNodeContext context, IDataContext callContext);

		NavigationNodeContext ISubsystemNavigationNodesProvider.GetRootNavigationNode(IDataContext connectionContext, string source)
		{
			return GetRootNavigationNode(connectionContext, source);
		}

		public IList<NavigationNodeContext> GetNavigationNodes(IDataContext connectionContext, NavigationNodeContext parentNode)
		{
			return ((SubsystemNavigationNodeContext)parentNode).SubsystemNodes.Cast<NavigationNodeContext>().ToList();
		}

		public virtual void VisualizationEventHandler(object sender, NavigationNodeEventArgs e)
		{
		}

		IDataContext ISubsystemNavigationNodesProvider.NavigateEventHandler(IDataContext connectionContext, NavigationNodeContext context, IDataContext callContext)
		{
			return NavigateEventHandler(connectionContext, (SubsystemNavigationNodeContext)context, callContext);
		}
	}
}

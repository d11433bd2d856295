// Stand-in for the task tree of the subsystem that hosts the navigator: a root node with one task, which opens
// NavigatorForm, a top-level window, for the navigator template's address as ClientNavigatorControl opens a secondary
// navigator. Its nodes are the subsystem-provider SDK's (as GARVANEX.Configuration.Admin's), each with its favourite from the subsystem's
// FavoriteStorage, found again at every start by the node's id: the MD5 of its name.
using System;
using System.Security.Cryptography;
using System.Text;
using CommonComponents.Shared;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using CommonComponents.Uc.SubsystemProvider;
using Microsoft.Practices.CompositeUI;

namespace CommonComponents.Navigator.Subsystem
{
	public sealed class NavigatorNodesProvider : SubsystemNavigationNodesProviderBase
	{
		const string TaskSource = "NavigationNodeSource: CommonComponents.UnifiedClient.TaskSource";

		readonly SubsystemNavigationNodeContext root, navigator;

		public NavigatorNodesProvider(NavigatorSubsystemProvider provider, WorkItem workItem, IFavoriteStorage favoriteStorage)
			: base(workItem, provider.InstanceInfo, favoriteStorage)
		{
			root = Node(InstanceInfo.Name, InstanceInfo.UfName, true);
			navigator = Node(provider.Setting("address"), provider.Setting("node"), false);
			root.SubsystemNodes.Add(navigator);
		}

		SubsystemNavigationNodeContext Node(string name, string ufName, bool canExpand)
		{
			Guid nodeId;
			using (var md5 = MD5.Create())
				nodeId = new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(name)));
			var node = new SubsystemNavigationNodeContext(nodeId, 0, TaskSource, name, ufName, ufName, canExpand, true);
			node.FavoriteInfo = FavoriteStorage.GetFavoriteContext(nodeId);
			node.IsExpanded = canExpand;
			return node;
		}

		public override string[] GetSupportedNavigationNodeSources()
		{
			return new[] { TaskSource };
		}

		protected override SubsystemNavigationNodeContext GetRootNavigationNode(IDataContext connectionContext, string source)
		{
			return root;
		}

		protected override IDataContext NavigateEventHandler(IDataContext connectionContext, SubsystemNavigationNodeContext context, IDataContext callContext)
		{
			if (context.NodeId == navigator.NodeId)
			{
				var featureContext = new FeatureContextBase(Guid.NewGuid(), InstanceInfo.PresentationContext.FeatureContext);
				new DataContextHelper(featureContext).Add("address", navigator.Name);
				var presentationContext = new PresentationContext(Guid.NewGuid(), null, featureContext);
				WorkItem childWorkItem = WorkItem.WorkItems.AddNew<WorkItem>();
				var form = new NavigatorForm(presentationContext);
				childWorkItem.SmartParts.Add(form, presentationContext.Name);
				WorkItem.Services.Get<IWindowsManagerService>(true).Show(presentationContext, childWorkItem, form);
			}
			return new DataContext();
		}
	}
}

// Stand-in for the task tree of the subsystem that hosts the navigator: a root node with one task, which opens
// NavigatorForm, a top-level window, for the navigator template's address as ClientNavigatorControl opens a secondary
// navigator.
using System;
using System.Collections.Generic;
using CommonComponents.Shared;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Providers;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;

namespace CommonComponents.Navigator.Subsystem
{
	public sealed class NavigatorNodesProvider : ISubsystemNavigationNodesProvider
	{
		const string TaskSource = "NavigationNodeSource: CommonComponents.UnifiedClient.TaskSource";

		sealed class Node : NavigationNodeContext
		{
			public Node(string name, string ufName, bool canExpand)
			{
				NodeId = Guid.NewGuid();
				Source = TaskSource;
				Name = name;
				UfName = ufName;
				Description = ufName;
				IsVisible = true;
				IsExpanded = canExpand;
				CanExpand = canExpand;
				HandleNavigate = !canExpand;
			}
		}

		readonly NavigatorSubsystemProvider provider;
		readonly WorkItem workItem;
		readonly Node root, navigator;

		public NavigatorNodesProvider(NavigatorSubsystemProvider provider, WorkItem workItem)
		{
			this.provider = provider;
			this.workItem = workItem;
			root = new Node(provider.InstanceInfo.Name, provider.InstanceInfo.UfName, true);
			navigator = new Node(provider.Setting("address"), provider.Setting("node"), false);
		}

		public string[] GetSupportedNavigationNodeSources()
		{
			return new[] { TaskSource };
		}

		public NavigationNodeContext GetRootNavigationNode(IDataContext connectionContext, string source)
		{
			return root;
		}

		public IList<NavigationNodeContext> GetNavigationNodes(IDataContext connectionContext, NavigationNodeContext parentNode)
		{
			return parentNode == root ? new List<NavigationNodeContext> { navigator } : new List<NavigationNodeContext>();
		}

		public void VisualizationEventHandler(object sender, NavigationNodeEventArgs e)
		{
		}

		public IDataContext NavigateEventHandler(IDataContext connectionContext, NavigationNodeContext context, IDataContext callContext)
		{
			if (context == navigator)
			{
				var featureContext = new FeatureContextBase(Guid.NewGuid(), provider.InstanceInfo.PresentationContext.FeatureContext);
				new DataContextHelper(featureContext).Add("address", navigator.Name);
				var presentationContext = new PresentationContext(Guid.NewGuid(), null, featureContext);
				WorkItem childWorkItem = workItem.WorkItems.AddNew<WorkItem>();
				var form = new NavigatorForm(presentationContext);
				childWorkItem.SmartParts.Add(form, presentationContext.Name);
				workItem.Services.Get<IWindowsManagerService>(true).Show(presentationContext, childWorkItem, form);
			}
			return new DataContext();
		}
	}
}

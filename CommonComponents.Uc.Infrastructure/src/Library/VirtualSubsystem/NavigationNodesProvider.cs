/*
 * Supplies navigation nodes for a subsystem but declares no supported node sources.
 * GetSupportedNavigationNodeSources returns an empty array, GetNavigationNodes returns a new empty
 * list for any parent node, and visualization events are ignored.
 */
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Providers;
using CommonComponents.Shared;

namespace CommonComponents.Uc.Infrastructure.Library.VirtualSubsystem
{

	internal class NavigationNodesProvider : ISubsystemNavigationNodesProvider
	{
		/// <summary>
		/// One shared array is returned to every caller; it has zero length, so no caller can
		/// change its contents.
		/// </summary>
		private static readonly string[] SupportedNavigationNodeSources = new string[] { };

		private WorkItem subsystemWorkItem;
		private SubsystemInstanceInfoContext instanceInfo;

		public NavigationNodesProvider(SubsystemInstanceInfoContext instanceInfo, WorkItem subsystemWorkItem)
		{
			this.instanceInfo = instanceInfo;
			this.subsystemWorkItem = subsystemWorkItem;
		}


		#region INavigationNodesProvider Members

		public string[] GetSupportedNavigationNodeSources()
		{
			return SupportedNavigationNodeSources;
		}

		public NavigationNodeContext GetRootNavigationNode(IDataContext connectionContext, string source)
		{
			throw new System.NotImplementedException(string.Format("Source '{0}' is not implemented.", source));
		}

		public IList<NavigationNodeContext> GetNavigationNodes(IDataContext connectionContext, NavigationNodeContext parentNode)
		{
			// A fresh list is created on each call, so a caller that adds nodes does not affect
			// later results.
			return new List<NavigationNodeContext>();
		}

		public void VisualizationEventHandler(object sender, NavigationNodeEventArgs e)
		{
		}

		public IDataContext NavigateEventHandler(IDataContext connectionContext, NavigationNodeContext context, IDataContext callContext)
		{
			throw new System.NotImplementedException();
		}

		#endregion
	}
}

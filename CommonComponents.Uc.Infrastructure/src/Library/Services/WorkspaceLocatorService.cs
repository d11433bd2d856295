/*
 * Finds the workspace holding a given smart part by searching the workspaces of a work item and
 * then those of each ancestor, nearest first. It returns the first match, or null if no workspace
 * holds it or workItem is null.
 */
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using CommonComponents.Exceptions;
using CommonComponents.Tasks;
using Microsoft.Practices.CompositeUI.ComponentModel;
using Microsoft.Practices.CompositeUI.Utility;

namespace CommonComponents.Uc.Infrastructure.Library.Services
{
	public class WorkspaceLocatorService : IWorkspaceLocatorService
	{
		#region IWorkspaceLocatorService Members

		public IWorkspace FindContainingWorkspace(WorkItem workItem, object smartPart)
		{
			while (workItem != null)
			{
				foreach (KeyValuePair<string, IWorkspace> item in workItem.Workspaces)
				{
					// Within one work item, workspaces are checked in the order Workspaces
					// enumerates them, so if two hold the same smart part, the first enumerated
					// wins.
					if (item.Value.SmartParts.Contains(smartPart))
						return item.Value;
				}

				workItem = workItem.Parent;
			}

			return null;
		}

		#endregion
	}
}

/*
 * Forwards each navigation-tree request to the single INavigationTreeProvider found by searching
 * from the work item upward. The provider is looked up on first use rather than in the
 * constructor, then cached for the life of the service.
 */
using System;
using System.Collections.Generic;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Providers;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;

namespace CommonComponents.Uc.Infrastructure.Library.Services.WMS
{
	/// <summary>
	/// Сервис отображения дерева навигации
	/// </summary>
	public class NavigationTreeService : INavigationTreeService
	{

		/// <summary>
		/// Supplied by injection and used only for the provider lookup.
		/// </summary>
		WorkItem _workItem;

		INavigationTreeProvider _provider;
		/// <summary>
		/// Throws InvalidOperationException when no provider or more than one is found. A failed
		/// lookup caches nothing, so the next call searches again. After one success, providers
		/// registered later are not seen.
		/// </summary>
		INavigationTreeProvider NavigationTreeProvider
		{
			get
			{
				if (_provider == null)
				{
					List<INavigationTreeProvider> list = new List<INavigationTreeProvider>();
					foreach (INavigationTreeProvider item in _workItem.Providers.GetProviders<INavigationTreeProvider>(SearchMode.Up))
					{
						list.Add(item);
					}

					if (list.Count == 0)
						throw new System.InvalidOperationException("Провайдер INavigationTreeProvider не зарегистрирован");

					if (list.Count > 1)
						throw new System.InvalidOperationException("Провайдер INavigationTreeProvider должен быть только один");

					_provider = list[0];
				}
				return _provider;
			}
		}

		[InjectionConstructor]
		public NavigationTreeService(WorkItem workItem)
		{
			_workItem = workItem;
		}

		#region Implementation of INavigationTreeService

		public void ShowFavoritesTree()
		{
			NavigationTreeProvider.ShowFavoritesTree();
		}

		public void ShowFavoritesTree(NavigationNodeContext node)
		{
			NavigationTreeProvider.ShowFavoritesTree(node);
		}

		public void ShowTasksTree()
		{
			NavigationTreeProvider.ShowTasksTree();
		}

		public void ShowTasksTree(NavigationNodeContext node)
		{
				NavigationTreeProvider.ShowTasksTree(node);
		}

		public void ShowHelpTree()
		{
			NavigationTreeProvider.ShowHelpTree();
		}

		public void ShowHelpTree(NavigationNodeContext node)
		{
			NavigationTreeProvider.ShowHelpTree(node);
		}

		/// <summary>
		/// The node is passed to the provider as given, including null.
		/// </summary>
		public void RefreshTree(NavigationNodeContext fromParnet)
		{
			NavigationTreeProvider.RefreshTree(fromParnet);
		}
		#endregion
	}
}

// Stand-in for the subsystem that hosts the navigator in the unified client (listed in the shell's
// subsystemProviders section): its provider factory and instance provider. The entry's extra attributes give the
// navigator template's address ("address"), the task node's caption ("node") and the communication context of the
// navigator server ("context"). The task's favourites are kept as GARVANEX.Configuration.Admin's subsystems keep theirs: the subsystem-provider
// SDK's FavoriteStorage (named after the subsystem) behind its FavoriteTreeProvider.
using System;
using System.Reflection;
using CommonComponents.Shared;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Providers;
using CommonComponents.Uc.SubsystemProvider;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Services;

namespace CommonComponents.Navigator.Subsystem
{
	public sealed class NavigatorSubsystemProviderFactory : SubsystemProviderFactoryBase
	{
		public NavigatorSubsystemProviderFactory(SubsystemInstanceInfoContext instanceInfo) : base(instanceInfo) { }

		public override ISubsystemInstanceProvider CreateProvider()
		{
			return new NavigatorSubsystemProvider(InstanceInfo);
		}
	}

	public sealed class NavigatorSubsystemProvider : ISubsystemInstanceProvider
	{
		readonly SubsystemInstanceInfoContext instanceInfo;
		NavigatorNodesProvider taskTreeProvider;
		ISubsystemFavoriteTreeProvider favoriteTreeProvider;

		public NavigatorSubsystemProvider(SubsystemInstanceInfoContext instanceInfo)
		{
			this.instanceInfo = instanceInfo;
		}

		internal string Setting(string name)
		{
			string value;
			if (!new DataContextHelper(instanceInfo).TryGetContextItemValue(name, out value))
				throw new InvalidOperationException(string.Format("У подсистемы [{0}] не задан атрибут [{1}].", instanceInfo.Name, name));
			return value;
		}

		public SubsystemInstanceInfoContext InstanceInfo { get { return instanceInfo; } }

		public Type RootWorkItemType { get { return typeof(NavigatorRootWorkItem); } }

		/// <summary>
		/// The navigator server's publicator for the subsystem's work item, then the navigator's client module.
		/// </summary>
		public void Initialize(WorkItem subsystemWorkItem)
		{
			subsystemWorkItem.Services.Add<INavigatorPublicatorFactory>(new NavigatorPublicatorFactory(subsystemWorkItem, Setting("context")));
			subsystemWorkItem.Services.Get<IModuleLoaderService>(true).Load(subsystemWorkItem, typeof(ClientNavigatorModule).Assembly);
			var favoriteStorage = new FavoriteStorage(instanceInfo.Name);
			taskTreeProvider = new NavigatorNodesProvider(this, subsystemWorkItem, favoriteStorage);
			favoriteTreeProvider = new FavoriteTreeProvider(favoriteStorage);
		}

		public bool TryConnect(IDataContext loginContext, out IDataContext connectionContext)
		{
			connectionContext = new DataContext();
			IsConnected = true;
			return true;
		}

		public void Disconnect(IDataContext connectionContext)
		{
			IsConnected = false;
		}

		public bool IsConnected { get; private set; }

		public SubsystemUserInfoContext GetUserInfo(IDataContext connectionContext)
		{
			return new SubsystemUserInfoContext();
		}

		public ISubsystemNavigationNodesProvider TaskTreeProvider { get { return taskTreeProvider; } }

		public ISubsystemFavoriteTreeProvider FavoriteTreeProvider { get { return favoriteTreeProvider; } }

		public bool TryGetSubsystemProvider<TProvider>(out TProvider provider) where TProvider : class
		{
			provider = taskTreeProvider as TProvider;
			return provider != null;
		}
	}
}

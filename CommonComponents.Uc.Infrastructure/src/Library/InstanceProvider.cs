/*
 * Acts as a stub subsystem instance. It keeps the instance info and, once Initialize has run, a
 * navigation-nodes provider and a favorites-tree provider, which the properties and
 * TryGetSubsystemProvider hand out. Connection is only simulated by a flag that TryConnect sets
 * and Disconnect clears.
 */
using CommonComponents.Shared;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Providers;
using Microsoft.Practices.CompositeUI;

namespace CommonComponents.Uc.Infrastructure.Library
{
	namespace VirtualSubsystem
	{
		internal class InstanceProvider : ISubsystemInstanceProvider
		{
			private SubsystemInstanceInfoContext instanceInfo;
			private WorkItem subsystemWorkItem;
			private bool isConnected;

			NavigationNodesProvider navigationNodesProvider;
			FavoriteTreeProvider favoriteTreeProvider;


			public InstanceProvider(SubsystemInstanceInfoContext instanceInfo)
			{
				this.instanceInfo = instanceInfo;
			}

			#region ISubsystemInstanceProvider Members

			public SubsystemInstanceInfoContext InstanceInfo
			{
				get
				{
					return this.instanceInfo;
				}
			}

			public System.Type RootWorkItemType
			{
				get
				{
					return typeof(WorkItem);
				}
			}

			public void Initialize(WorkItem subsystemWorkItem)
			{
				this.subsystemWorkItem = subsystemWorkItem;
				// The navigation provider needs the work item, so it can only be built here.
				// Before Initialize, both provider properties return null.
				this.navigationNodesProvider = new NavigationNodesProvider(this.instanceInfo, this.subsystemWorkItem);
				this.favoriteTreeProvider = new FavoriteTreeProvider();
			}

			public bool TryConnect(IDataContext loginContext, out IDataContext connectionContext)
			{
				// The login context is ignored, and every call succeeds and returns a fresh empty
				// DataContext.
				connectionContext = new DataContext();

				this.isConnected = true;
				return this.isConnected;
			}

			public void Disconnect(IDataContext connectionContext)
			{
				this.isConnected = false;
			}

			public bool IsConnected
			{
				get
				{
					return this.isConnected;
				}
			}

			public SubsystemUserInfoContext GetUserInfo(IDataContext connectionContext)
			{
				// A new, empty user info object is returned, and the connection context is not
				// read.
				SubsystemUserInfoContext user = new SubsystemUserInfoContext();

				return user;
			}

			public ISubsystemNavigationNodesProvider TaskTreeProvider
			{
				get
				{
					return this.navigationNodesProvider;
				}
			}

			public ISubsystemFavoriteTreeProvider FavoriteTreeProvider
			{
				get
				{
					return this.favoriteTreeProvider;
				}
			}

			public bool TryGetSubsystemProvider<TProvider>(out TProvider provider) where TProvider : class
			{
				provider = default(TProvider);

				// Only the exact interface types match, so any other type argument gives null and
				// false. Before Initialize, a matching type also gives false because the fields
				// are still null.
				if (typeof(TProvider) == typeof(ISubsystemNavigationNodesProvider))
				{
					provider = this.navigationNodesProvider as TProvider;
				}
				else if (typeof(TProvider) == typeof(ISubsystemFavoriteTreeProvider))
				{
					provider = this.favoriteTreeProvider as TProvider;
				}

				return provider != null;
			}


			#endregion
		}
	}
}

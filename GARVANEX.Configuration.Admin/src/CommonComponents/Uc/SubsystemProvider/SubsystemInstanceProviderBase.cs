/*
 * Base for subsystem providers, in which Initialize must run before the task and favorite tree
 * providers are read, since both are null until then. Initialize creates one FavoriteStorage named
 * after the instance and shares it between the derived class's task tree provider and the favorite
 * tree provider. TryConnect always succeeds and only records the login name, which GetUserInfo
 * then reports, falling back to the current Windows account name.
 */
using System;
using System.Security.Principal;
using CommonComponents.Shared;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Providers;
using Microsoft.Practices.CompositeUI;

namespace CommonComponents.Uc.SubsystemProvider
{
	/// <summary>
	/// Провайдер подсистемы: дерево задач, избранное и подключение от имени пользователя ЕКП.
	/// Наследник задаёт тип корневого WorkItem и провайдер дерева задач.
	/// </summary>
	public abstract class SubsystemInstanceProviderBase : ISubsystemInstanceProvider
	{
		private readonly SubsystemInstanceInfoContext _instanceInfo;
		private ISubsystemNavigationNodesProvider _taskTreeProvider;
		private ISubsystemFavoriteTreeProvider _favoriteTreeProvider;
		private string _loginName;

		protected SubsystemInstanceProviderBase(SubsystemInstanceInfoContext instanceInfo)
		{
			if (instanceInfo == null)
				throw new ArgumentNullException("instanceInfo");
			_instanceInfo = instanceInfo;
		}

		public SubsystemInstanceInfoContext InstanceInfo
		{
			get { return _instanceInfo; }
		}

		public abstract Type RootWorkItemType { get; }

		/// <summary>
		/// Receives the same storage that the favorite provider uses, so the task tree can show
		/// favorites saved through that provider.
		/// </summary>
		protected abstract ISubsystemNavigationNodesProvider CreateTaskTreeProvider(WorkItem subsystemWorkItem, SubsystemInstanceInfoContext instanceInfo, IFavoriteStorage favoriteStorage);

		public void Initialize(WorkItem subsystemWorkItem)
		{
			var favoriteStorage = new FavoriteStorage(_instanceInfo.Name);
			_taskTreeProvider = CreateTaskTreeProvider(subsystemWorkItem, _instanceInfo, favoriteStorage);
			_favoriteTreeProvider = new FavoriteTreeProvider(favoriteStorage);
		}

		public virtual bool TryConnect(IDataContext loginContext, out IDataContext connectionContext)
		{
			IDataContextItem loginName;
			// A login context without a LoginName item keeps the name from an earlier connect, or
			// null if there was none.
			if (loginContext != null && loginContext.TryGetItem("LoginName", out loginName))
				_loginName = (string)loginName.ItemValue;
			connectionContext = new DataContext();
			// The connection context carries the remembered login name, which may be null.
			connectionContext.Add(new TypedDataContextItem<string>("LoginName", _loginName, true));
			IsConnected = true;
			return true;
		}

		public virtual void Disconnect(IDataContext connectionContext)
		{
			// Only the flag is cleared; the remembered login name stays, and GetUserInfo keeps
			// reporting it.
			IsConnected = false;
		}

		public bool IsConnected { get; private set; }

		/// <summary>
		/// Журнал ЕКП спрашивает пользователя без подключения (null).
		/// </summary>
		public SubsystemUserInfoContext GetUserInfo(IDataContext connectionContext)
		{
			string name = _loginName ?? WindowsIdentity.GetCurrent().Name;
			// The same name fills both name arguments and the role list is empty; with no login
			// name recorded, the current Windows account name is used.
			return new SubsystemUserInfo(name, name, new string[0]);
		}

		public ISubsystemNavigationNodesProvider TaskTreeProvider
		{
			get { return _taskTreeProvider; }
		}

		public ISubsystemFavoriteTreeProvider FavoriteTreeProvider
		{
			get { return _favoriteTreeProvider; }
		}

		public bool TryGetSubsystemProvider<TProvider>(out TProvider provider) where TProvider : class
		{
			provider = null;
			// Only the two provider interfaces are recognised, by exact type; any other type, or a
			// call before Initialize, returns false with null.
			if (typeof(TProvider) == typeof(ISubsystemNavigationNodesProvider))
				provider = _taskTreeProvider as TProvider;
			else if (typeof(TProvider) == typeof(ISubsystemFavoriteTreeProvider))
				provider = _favoriteTreeProvider as TProvider;
			return provider != null;
		}
	}
}

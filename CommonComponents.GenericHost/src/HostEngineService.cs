/*
 * Runs one application host inside an AppDomain and drives it through its lifecycle with named
 * strategy events. CreateEngine completes the setup, creates or reuses a domain, instantiates the
 * engine there and calls Activate. Activate builds a policy container and chain and event services
 * from the setup, fires the BuildUp, Initialize and Activate events, and wraps the resulting
 * host's services for publication. Deactivate fires its events, unloads children newest first,
 * tears the host down and marks it Unloaded, after which guarded members throw. Child engines go
 * through the same CreateEngine/DestroyEngine pair and sit in a copy-on-write list guarded by a
 * lock.
 */
namespace CommonComponents.GenericHost
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Reflection;
	using System.Runtime.Remoting;
	using System.Security.Permissions;
	using System.Threading;
	using CommonComponents.GenericHost.Properties;
	using CommonComponents.GenericHost.Utility.Instrumentation.Adapters;
	using CommonComponents.Instrumentation;
	using CommonComponents.Shared;
	using CommonComponents.Shared.Services.Internal.Logging;

	/// <summary>
	/// Сервис логического хоста. Каждый экземпляр этого сервиса управляет функциональностью одного экземпляра хоста приложения.
	/// </summary>
	sealed internal class HostEngineService : MarshalByRefObject, IInnerHostEngineService
	{
		/// <summary>
		/// The engine's own logger and writer form a pair chosen in InitializeLogging: either a new
		/// writer wrapped as a logger service, or a supplied logger service wrapped as a writer.
		/// </summary>
		private ILoggerService loggerService;
		private ILogWriter logWriter;
		/// <summary>
		/// These are resolved from the built application host's services and kept apart from the
		/// engine's own pair above.
		/// </summary>
		private ILoggerService applicationHostLoggerService;
		private ILogWriter applicationHostLogWriter;
		private HostEngineSetup setup;
		private IHostEngineService parent;
		private HostEngineServiceStage currentStage;
		/// <summary>
		/// Built afresh on each activation. It holds this engine, its logging pair and later the
		/// application host and its service collection, and the chain services read their policies
		/// from it.
		/// </summary>
		private CommonComponents.Shared.IPolicyContainer rootPolicyContainer;
		/// <summary>
		/// Created by the event service and passed to every ApplicationHost.* strategy event, so
		/// all lifecycle events share it.
		/// </summary>
		private CommonComponents.Shared.IPolicyContainer policyContainer;
		private IStrategyChainService chainService;
		private IStrategyEventService eventService;
		private IApplicationHost appHost;
		private PublishedServices publishedServices;
		/// <summary>
		/// The list is replaced wholesale rather than mutated (see CloneChildren and SwapChildren),
		/// so a list a reader already holds never changes underneath it.
		/// </summary>
		private List<HostEngineService> children;
		/// <summary>
		/// Serializes child load and unload so that two concurrent copy-and-swap steps cannot lose
		/// each other's change.
		/// </summary>
		private object lockObject = new object();

		/// <summary>
		/// Logging is set up here because Activate and the other logging members read loggerService
		/// before anything else. A null parent is accepted.
		/// </summary>
		public HostEngineService(HostEngineSetup setup, IHostEngineService parent)
		{
			if (setup == null)
				throw new ArgumentNullException("setup");

			this.setup = setup;
			this.parent = parent;
			currentStage = HostEngineServiceStage.New;

			this.InitializeLogging();
		}
		
	#region --- Методы управления ---

		public void Activate()
		{
			this.StateGuard();
			// StateGuard first rejects an unloaded engine. The check on Host's stage then allows
			// activation only from New or Unloaded and otherwise throws
			// EngineRepeatedActivationException.
			if (Host.HostEngineCurrentStage != HostEngineServiceStage.New
				&& Host.HostEngineCurrentStage != HostEngineServiceStage.Unloaded)
			{
				throw new EngineRepeatedActivationException();
			}
			IDictionary<string, string> properties = null;
			// Properties are collected only when the loading event's level will be logged;
			// otherwise null goes to the entry.
			if (loggerService.ShouldLog(GenericHostLoggingEvents.ApplicationHostLoading.Level))
			{
				properties = new Dictionary<string, string>(3);
				properties.Add("HostType", setup.HostType);
				properties.Add("HostTypeAssembly", setup.HostTypeAssembly);
				// A domain the engine creates itself is described by its setup's application base,
				// and a supplied domain by its friendly name.
				if (setup.HostDomainSetup != null)
				{
					properties.Add("HostDomainApplicationBase", setup.HostDomainSetup.ApplicationBase);
				}
				else
				{
					properties.Add("HostDomain.FriendlyName", setup.HostDomain.FriendlyName);
				}
			}

			using (var logScope = new LogScope2State(
				this.loggerService,
				new LogEntry(
					GenericHostLoggingEvents.ApplicationHostLoading, 
					properties)
					{
						HostName = this.setup.HostName,
						Message = string.Format("Загрузка логического хоста {0}.", this.setup.HostName),
					}, 
				new LogEntry(GenericHostLoggingEvents.ApplicationHostLoaded)
					{
						HostName = this.setup.HostName,
						Message = string.Format("Завершена загрузка логического хоста {0}.", setup.HostName),
					}))
			{
				// The engine registers itself with Host and moves to Activated before any strategy
				// runs.
				Host.InnerHostEngineService = this;
				currentStage = HostEngineServiceStage.Activated;

				// Children start empty on each activation. The root container must exist before
				// the strategy services, which are built over it, and the event service must exist
				// before it can create the shared policy container.
				children = new List<HostEngineService>();
				InitializeRootPolicyContainer();

				InitializeStrategyServices();

				policyContainer = eventService.CreatePolicyContainer();
				// Whatever object the BuildUp event returns becomes the application host.
				// InitializeApplicationHostServices rejects null, a non-IApplicationHost, and a
				// host without services.
				var appHondResult = eventService.ApplyStrategyEvent("ApplicationHost.BuildUp", policyContainer, this.appHost);

				InitializeApplicationHostServices(appHondResult);

				// Publication needs appHost, which is set only in the previous step.
				publishedServices = new PublishedServices(appHost.Services);
				logScope.Write(
					new LogEntry(GenericHostLoggingEvents.ApplicationHostBuiltUp)
						{
							Message = string.Format("Логический хост {0} создан.", setup.HostName),
							HostName = this.setup.HostName,
						});
				eventService.ApplyStrategyEvent("ApplicationHost.Initialize", policyContainer, this.appHost);

				// The stage stays Initialized after the Activate event below, because no later
				// step of this method changes it.
				currentStage = HostEngineServiceStage.Initialized;

				logScope.Write(
					new LogEntry(GenericHostLoggingEvents.ApplicationHostInitialized)
						{
							Message = string.Format("Логический хост {0} инициализирован.", setup.HostName),
							HostName = this.setup.HostName,
						});
				eventService.ApplyStrategyEvent("ApplicationHost.Activate", policyContainer, this.appHost);

				logScope.Write(
					new LogEntry(GenericHostLoggingEvents.ApplicationHostActivated)
						{
							Message = string.Format("Логический хост {0} активирован.", setup.HostName),
							HostName = this.setup.HostName,
						});
			}
		}

		public void Deactivate(bool unloadDomain)
		{
			this.StateGuard();
			IDictionary<string, string> properties = null;
			if (loggerService.ShouldLog(GenericHostLoggingEvents.ApplicationHostUnloading.Level))
			{
				properties = new Dictionary<string, string>(4);
				properties.Add("HostType", setup.HostType);
				properties.Add("HostTypeAssembly", setup.HostTypeAssembly);
				properties.Add("UnloadDomain", unloadDomain.ToString());
			}

			using (var logScope = new LogScope2State(
				this.loggerService,
				new LogEntry(
					GenericHostLoggingEvents.ApplicationHostUnloading,
					properties)
					{
						HostName = this.setup.HostName,
						Message = string.Format("Выгрузка логического хоста {0}.", this.setup.HostName),
					},
				new LogEntry(GenericHostLoggingEvents.ApplicationHostUnloaded)
					{
						HostName = this.setup.HostName,
						Message = string.Format("Завершена выгрузка логического хоста {0}.", this.setup.HostName),
					}))
			{
				// Teardown mirrors Activate in reverse: the Deactivate event, then the children,
				// then the Deinitialize and TearDown events.
				eventService.ApplyStrategyEvent("ApplicationHost.Deactivate", policyContainer, this.appHost);

				logScope.Write(
					new LogEntry(GenericHostLoggingEvents.ApplicationHostDeactivated)
						{
							Message = string.Format("Логический хост {0} деактивирован.", setup.HostName),
						});

				// The snapshot is copied and reversed because children are appended as they load,
				// so the newest unloads first: with A loaded before B, B goes first. Each
				// UnloadChildHost swaps the children field, which does not affect this copy.
				var childEngines = new List<IHostEngineService>(GetChildHostEngines());
				childEngines.Reverse();
				foreach (var childEngine in childEngines)
				{
					UnloadChildHost(childEngine, unloadDomain);
				}

				eventService.ApplyStrategyEvent("ApplicationHost.Deinitialize", policyContainer, this.appHost);

				currentStage = HostEngineServiceStage.Deinitialized;

				logScope.Write(
					new LogEntry(GenericHostLoggingEvents.ApplicationHostDeinitialized)
						{
							Message = string.Format("Логический хост {0} деинициализирован.", setup.HostName),
						});
				eventService.ApplyStrategyEvent("ApplicationHost.TearDown", policyContainer, this.appHost);

				// After the host and its publication are dropped and the stage is Unloaded,
				// StateGuard rejects every guarded member, including a second Deactivate.
				appHost = null;
				publishedServices = null;
				currentStage = HostEngineServiceStage.Unloaded;

				logScope.Write(
					new LogEntry(GenericHostLoggingEvents.ApplicationHostTearDown)
						{
							Message = string.Format("Логический хост {0} разрушен.", setup.HostName),
						});
			}
		}
	
	#endregion --- Методы управления ---

		/// <summary>
		/// Validates the BuildUp result in three steps, each with its own exception. It then
		/// registers the host and its service collection as singletons in the root container, so
		/// later strategies resolve these exact instances. A further chain service, built over the
		/// same root container and the engine's writer, is added to the host's services together
		/// with its own event service.
		/// </summary>
		private void InitializeApplicationHostServices(object canBeHost)
		{
			if (canBeHost == null)
				throw new InvalidOperationException("Application Host is not created.");

			appHost = canBeHost as IApplicationHost;
			if (appHost == null)
				throw new InvalidCastException("Created object is not IApplicationHost.");
			if (appHost.Services == null)
				throw new InvalidOperationException("Services collection is not created.");

			var policies = rootPolicyContainer.Acquire<ILifetimePolicy>();
			policies.Add(typeof(IApplicationHost), new SingletonLifetimePolicy(appHost));
			policies.Add(typeof(IServiceCollection), new SingletonLifetimePolicy(appHost.Services));

			applicationHostLoggerService = appHost.Services.Resolve<ILoggerService>();
			applicationHostLogWriter = appHost.Services.Resolve<ILogWriter>();

			IStrategyChainService hostChainService = new StrategyChainService(rootPolicyContainer, logWriter);
			IStrategyEventService hostEventService = new StrategyEventService(hostChainService);
			appHost.Services.Add<IStrategyChainService>(hostChainService);
			appHost.Services.Add<IStrategyEventService>(hostEventService);
		}

		/// <summary>
		/// Each setup.Chains entry maps a chain name to strategy names, and strategies are appended
		/// in the listed order, one built per name. Event binds then tie an event name to a chain
		/// with a direction, so ApplyStrategyEvent by name reaches those chains. This needs
		/// rootPolicyContainer already built.
		/// </summary>
		private void InitializeStrategyServices()
		{
			chainService = new StrategyChainService(rootPolicyContainer, logWriter);
			foreach (var chain in setup.Chains)
			{
				IStrategyChain strategyChain = chainService.Acquire(chain.Key);
				foreach (string strategyName in chain.Value)
				{
					strategyChain.Add(CompositeStrategyBuilder.Build(strategyName));
				}
			}

			eventService = new StrategyEventService(chainService);
			foreach (EventBind bind in setup.EventBinds)
			{
				eventService.AddBind(bind.EventName, bind.ChainName, bind.Direction);
			}
		}

	#region --- Управление журнализацией ---

		/// <summary>
		/// If the setup's container has no ILoggerService lifetime policy, a fresh LogWriter is
		/// wrapped into a logger service. Otherwise the policy's value must be an ILoggerService,
		/// else LogWriterBadTypeException names its type. That value is wrapped into a writer under
		/// the host name with subsystem id 1, and the adapter rejects an empty host name.
		/// </summary>
		public void InitializeLogging()
		{
			var container = this.setup.PolicyContainer;
			var policies = container.Acquire<ILifetimePolicy>();
			ILifetimePolicy logPolicy;
			
			if(!policies.TryGet(typeof(ILoggerService), out logPolicy))
			{
				logWriter = new CommonComponents.Shared.Services.Internal.Logging.LogWriter();
				this.loggerService = new LoggerServiceAdapter(logWriter);

				return;
			}

			object logger = logPolicy.GetValue();
			if(!typeof(ILoggerService).IsAssignableFrom(logger.GetType()))
			{
				throw new LogWriterBadTypeException(logger.GetType(), null);
			}

			this.loggerService = (ILoggerService)logger;
			logWriter = new LogWriterAdapter(setup.HostName, 1, this.loggerService);
		}

	#endregion --- Управление журнализацией ---

		/// <summary>
		/// Runs on each activation and relies on the logging pair set in the constructor.
		/// </summary>
		private void InitializeRootPolicyContainer()
		{
			rootPolicyContainer = new CommonComponents.Shared.PolicyContainer();
			var policies = rootPolicyContainer.Acquire<ILifetimePolicy>();
			policies.Add(typeof(IHostEngineService), new SingletonLifetimePolicy(this));
			policies.Add(typeof(ILoggerService), new SingletonLifetimePolicy(loggerService));
			policies.Add(typeof(ILogWriter), new SingletonLifetimePolicy(logWriter));
		}

		/// <summary>
		/// Missing args, culture and evidence default to an empty array, the current culture and
		/// the current domain's evidence before validation. When no domain is given, one is created
		/// under the host name and passed to ConfigureDomainInternal. The setup is then made
		/// read-only, and the engine is instantiated through setup.HostDomain, unwrapped and
		/// activated.
		/// </summary>
		public static HostEngineService CreateEngine(HostEngineSetup setup, IHostEngineService parentHost)
		{
			if (object.ReferenceEquals(setup, null))
				throw new ArgumentNullException("setup");

			AppDomain createdDomain = null;
			try
			{
				setup.ConfigureArgs(
					setup.HostArgs != null ? setup.HostArgs : new string[0],
					setup.Culture != null ? setup.Culture : CultureInfo.CurrentCulture,
					setup.HostEvidence != null ? setup.HostEvidence : AppDomain.CurrentDomain.Evidence);
				setup.Validate();

				if (setup.HostDomain == null)
				{
					createdDomain = AppDomain.CreateDomain(setup.HostName, setup.HostEvidence, setup.HostDomainSetup);
					setup.ConfigureDomainInternal(createdDomain);
				}
				setup.SetReadOnly();

				ObjectHandle handle = setup.HostDomain.CreateInstance(
					typeof(HostEngineService).Assembly.FullName,
					typeof(HostEngineService).FullName,
					false,
					BindingFlags.CreateInstance,
					null,
					new object[] { setup, parentHost },
					setup.Culture,
					null,
					setup.HostEvidence);

				var engine = (HostEngineService)handle.Unwrap();
				engine.Activate();
				return engine;
			}
			catch (Exception ex)
			{
				// Any failure, including one in Activate, unloads only a domain created here and
				// never a supplied one. The error is then rethrown wrapped with the setup's host
				// name, type and assembly.
				if (!object.ReferenceEquals(createdDomain, null))
				{
					AppDomain.Unload(createdDomain);
				}
				throw new CreateHostEngineFaultException(setup.HostName, setup.HostType, setup.HostTypeAssembly, ex);
			}
		}

		/// <summary>
		/// The setup is read first so the fault exception can name the host. Deactivate always
		/// receives true, which unloads the children's domains. unloadDomain only decides whether
		/// this engine's own domain is unloaded, both on success and after a failure before the
		/// error is wrapped in DestroyHostEngineFaultException.
		/// </summary>
		public static void DestroyEngine(HostEngineService hostEngineService, bool unloadDomain)
		{
			if (object.ReferenceEquals(hostEngineService, null))
				throw new ArgumentNullException("hostEngineService");

			HostEngineSetup engineSetup = hostEngineService.EngineSetup;
			try
			{
				hostEngineService.Deactivate(true);
				if (unloadDomain)
				{
					AppDomain.Unload(hostEngineService.EngineSetup.HostDomain);
				}
			}
			catch (Exception ex)
			{
				if (unloadDomain)
				{
					AppDomain.Unload(hostEngineService.EngineSetup.HostDomain);
				}
				throw new DestroyHostEngineFaultException(engineSetup.HostName, engineSetup.HostType, engineSetup.HostTypeAssembly, ex);
			}
		}

		public HostEngineSetup EngineSetup
		{
			get { return this.setup; }
		}

		public IHostEngineService ParentHostEngine
		{
			get { return this.parent; }
		}

		public IPublishedServices HostPublishedServices
		{
			get
			{
				this.StateGuard();
				return this.publishedServices;
			}
		}

		/// <summary>
		/// Returns an array copy, so callers may iterate while children are loaded or unloaded.
		/// </summary>
		public ICollection<IHostEngineService> GetChildHostEngines()
		{
			this.StateGuard();
			return children.ToArray();
		}

		/// <summary>
		/// CreateEngine fully creates and activates the child, in its own or a supplied domain and
		/// with this engine as parent, before it is listed. If creation throws, children stays
		/// unchanged.
		/// </summary>
		public IHostEngineService LoadChildHost(HostEngineSetup childSetup)
		{
			this.StateGuard();
			if (object.ReferenceEquals(childSetup, null))
				throw new ArgumentNullException("childSetup");

			IDictionary<string, string> properties = null;
			if (loggerService.ShouldLog(GenericHostLoggingEvents.ChildApplicationHostLoading.Level))
			{
				properties = new Dictionary<string, string>(5);
				properties.Add("ParentHostName", setup.HostName);
				properties.Add("ChildHostName", childSetup.HostName);
				properties.Add("ChildHostType", childSetup.HostType);
				properties.Add("ChildHostTypeAssembly", childSetup.HostTypeAssembly);
				if (childSetup.HostDomainSetup != null)
				{
					properties.Add("ChildHostDomainApplicationBase", childSetup.HostDomainSetup.ApplicationBase);
				}
				else
				{
					properties.Add("ChildHostDomain.FriendlyName", childSetup.HostDomain.FriendlyName);
				}
			}

			using (new LogScope2State(
				this.loggerService,
				new LogEntry(
					GenericHostLoggingEvents.ChildApplicationHostLoading,
					properties)
					{
						HostName = this.setup.HostName,
						Message = string.Format("Загрузка дочернего логического хоста {0} в родительском хосте {1}.", childSetup.HostName, this.setup.HostName),
					},
				new LogEntry(GenericHostLoggingEvents.ChildApplicationHostLoaded)
					{
						HostName = this.setup.HostName,
						Message = string.Format("Завершена загрузка дочернего логического хоста {0} в родительском хосте {1}.", childSetup.HostName, this.setup.HostName),
					}))
			{
				HostEngineService childEngine = CreateEngine(childSetup, this);
				lock (lockObject)
				{
					var newChildren = CloneChildren();
					newChildren.Add(childEngine);
					SwapChildren(newChildren);
				}
				return childEngine;
			}
		}

		/// <summary>
		/// This overload also unloads the child's domain.
		/// </summary>
		public void UnloadChildHost(IHostEngineService hostEngineService)
		{
			UnloadChildHost(hostEngineService, true);
		}

		public void UnloadChildHost(IHostEngineService childEngine, bool unloadDomain)
		{
			this.StateGuard();
			if (object.ReferenceEquals(childEngine, null))
				throw new ArgumentNullException("childEngine");

			// Only engines of this class can be children, since LoadChildHost lists nothing else.
			var child = childEngine as HostEngineService;
			if (child == null)
				throw new ArgumentException("Неизвестный тип сервиса дочернего логического хоста.");

			lock (lockObject)
			{
				// Removing from the copy checks membership before anything is destroyed; an engine
				// that is not in the list throws ArgumentException.
				var newChildren = CloneChildren();
				if (!newChildren.Remove(child))
				{
					throw new ArgumentException(string.Format("Логический хост {0} не является дочерним по отношению к логическому хосту {1}.", child.setup.HostName, setup.HostName));
				}

				IDictionary<string, string> properties = null;
				if (loggerService.ShouldLog(GenericHostLoggingEvents.ChildApplicationHostUnloading.Level))
				{
					properties = new Dictionary<string, string>(2);
					properties.Add("ParentHostName", setup.HostName);
					properties.Add("ChildHostName", child.EngineSetup.HostName);
				}

				using (new LogScope2State(
					this.loggerService,
					new LogEntry(
						GenericHostLoggingEvents.ChildApplicationHostUnloading,
						properties)
						{
							HostName = this.setup.HostName,
							Message = string.Format("Выгрузка дочернего логического хоста {0} в родительском хосте {1}.", child.EngineSetup.HostName, this.setup.HostName),
						},
					new LogEntry(GenericHostLoggingEvents.ChildApplicationHostUnloaded)
						{
							HostName = this.setup.HostName,
							Message = string.Format("Завершена выгрузка дочернего логического хоста {0} в родительском хосте {1}.", child.EngineSetup.HostName, this.setup.HostName),
						}))
				{
					// The list is swapped only after DestroyEngine returns, so a child whose
					// destruction throws stays listed.
					DestroyEngine(child, unloadDomain);
					SwapChildren(newChildren);
				}
			}
		}

		/// <summary>
		/// The copied setup must carry a HostDomainSetup. This is checked before unloading, so a
		/// rejected reload leaves the child running. The old child and its domain are then
		/// unloaded, and a new child is loaded from the copy.
		/// </summary>
		public IHostEngineService ReloadChildHost(IHostEngineService childEngine)
		{
			if (childEngine == null)
				throw new ArgumentNullException("childEngine");

			HostEngineSetup newSetup = childEngine.EngineSetup.CopyForNewHost();
			if (newSetup.HostDomainSetup == null)
				throw new InvalidOperationException();

			UnloadChildHost(childEngine);
			return LoadChildHost(newSetup);
		}

		public HostEngineServiceStage CurrentStage
		{
			get { return this.currentStage; }
		}

		/// <summary>
		/// Only Unloaded is rejected; a New or Deinitialized engine passes.
		/// </summary>
		private void StateGuard()
		{
			if (currentStage == HostEngineServiceStage.Unloaded)
				throw new HostEngineServiceIsDeactivated();
		}

		public CommonComponents.Shared.IPolicyContainer PolicyContainer
		{
			get { return this.policyContainer; }
		}

		public IApplicationHost AppHost
		{
			get { return this.appHost; }
		}

		#region --- ILease members ---

		/// <summary>
		/// A zero initial lease time gives the remoting lease an infinite lifetime, so proxies held
		/// in other domains do not expire. It can only be set while the lease is in its Initial
		/// state.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			var lease = (System.Runtime.Remoting.Lifetime.ILease) base.InitializeLifetimeService();

			if (lease.CurrentState == System.Runtime.Remoting.Lifetime.LeaseState.Initial)
			{
				lease.InitialLeaseTime = TimeSpan.Zero;
			}
			return lease;
		}

		#endregion --- ILease members ---

		private List<HostEngineService> CloneChildren()
		{
			return new List<HostEngineService>(children);
		}

		/// <summary>
		/// The new list is published by a single reference assignment followed by a full memory
		/// barrier, so readers outside the lock see either the old list or the new one whole.
		/// </summary>
		private void SwapChildren(List<HostEngineService> newChildren)
		{
			children = newChildren;
			Thread.MemoryBarrier();
		}
	}
}

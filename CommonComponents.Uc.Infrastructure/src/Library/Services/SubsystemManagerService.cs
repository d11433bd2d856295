namespace CommonComponents.Uc.Infrastructure.Library.Services
{
    using System;
    using System.Collections.Generic;
    using CommonComponents.ExceptionHandling;
    using CommonComponents.Uc.Infrastructure.Interface;
    using CommonComponents.Uc.Infrastructure.Interface.Contexts;
    using CommonComponents.Uc.Infrastructure.Interface.Services;
    using CommonComponents.Uc.Infrastructure.Interface.Providers;
    using Microsoft.Practices.CompositeUI;
    
    /// <summary>
    /// Обобщенная реализация абстрактного сервиса.
    /// </summary>
    class SubsystemManagerService : ISubsystemManagerService
    {
        /// <summary>
        /// Рабочий элемент процесса клиента.
        /// </summary>
        WorkItem rootWorkItem;
        
        /// <summary>
        /// Политики исключений в интерфейсном представлении.
        /// </summary>
        IUcExceptionPolicyInternalService _exceptionPolicy;
        
        /// <summary>
        /// Фабрика подсистем.
        /// </summary>
        ISubsystemFactoryService ssFactoryService;
        
        /// <summary>
        /// Коллекция провайдеров подсистем.
        /// </summary>
        SubsystemProviderCollection providers;
        
        /// <summary>
        /// Информация об ядре процесса.
        /// </summary>
        UnifiedClientInfo unifiedClientInfo;
        
        /// <summary>
        /// Held until EnvironmentWasPrepared registers it; null afterwards, which makes a second
        /// call to that method throw.
        /// </summary>
        PrivateVirtualSubsystemInstanceInfo primaryVirtualSubsystemWaiteToEnviromentCompleate;
        
        /// <summary>
        /// Информация о вирутальных подсистемах
        /// Ключ - GUID
        /// </summary>
        Dictionary<Guid, PrivateSubsystemInstanceInfo> virtualSubsystems;
        
        /// <summary>
        /// Конструктор. Инициализирует внутренние необходимые члены.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">
        /// Параметр <paramref name="rootWorkItem"/> является <see langword="null"/>.
        /// </exception>
        /// <param name="rootWorkItem">
        /// Корневой рабочий элемент.
        /// </param>
        /// <param name="primaryVirtualSubsystem">Информация о первой
        /// инициализируемой вирутальной подсистеме</param>
        internal SubsystemManagerService(WorkItem rootWorkItem,
            PrivateVirtualSubsystemInstanceInfo primaryVirtualSubsystem)
        {
            if (rootWorkItem == null)
                throw new ArgumentNullException("rootWorkItem");
            if (primaryVirtualSubsystem == null)
                throw new ArgumentNullException("primaryVirtualSubsystem");
            
            this.rootWorkItem = rootWorkItem;
            // Passing true makes a missing service fail here at construction rather than later
            // during subsystem initialization.
            _exceptionPolicy = rootWorkItem.Services.Get<IUcExceptionPolicyInternalService>(true);
            ssFactoryService = rootWorkItem.Services.Get<ISubsystemFactoryService>(true);
            virtualSubsystems = new Dictionary<Guid, PrivateSubsystemInstanceInfo>();
            // Not added to virtualSubsystems yet; only EnvironmentWasPrepared registers and
            // initializes it.
            primaryVirtualSubsystemWaiteToEnviromentCompleate = primaryVirtualSubsystem;
            
            // Создаем информацию о елементе процесса.
            Guid id = System.Guid.NewGuid();
            // The client gets a fresh id on every construction, and that same id seeds its
            // UcFeatureContext.
            unifiedClientInfo = new UnifiedClientInfo(
                id,
                "UnifiedClient: Id={" + id.ToString() + "}",
                this.rootWorkItem,
                new WorkItemCommandCallerConstructor(this.rootWorkItem),
                new PrivateSubsystemInstanceInfoView(primaryVirtualSubsystem),
                // На момент сборки UC, контекст UCа содержит свой FeatureContext, потому, что сама фича содержит contextId, который принимает участие в проверке прав.
                // Для вирутальных подситем новый FC не создается.
                new UcFeatureContext(id)
                );
        }

        /// <summary>
        /// метод, который создает контекст для подситемы. 
        /// Инициализирует внутренние необходимые члены.
        /// </summary>
        /// <param name="item">
        /// информация о подсистеме, которую нужно инициализировать
        /// </param>
        private void InitializeSubsystem(PrivateSubsystemInstanceInfo item)
        {
            // Guards repeated calls: InitializeSubsytem, InitializeSubsystems and
            // AddVirtualSubsystem may all reach the same item.
            if (item.Initialized)
                return;
            // Создаем нового агента
            ISubsystemInstanceProvider provider = item.Provider;

            // A provider that names no work item type gets the base SubsystemWorkItem.
            Type workItemType = provider.RootWorkItemType 
                ?? typeof(SubsystemWorkItem);
            
            // Only real subsystems must derive from SubsystemWorkItem; virtual ones may use any
            // WorkItem type.
            if (item.IsRealSubsystem &&
                typeof(SubsystemWorkItem).IsAssignableFrom(workItemType) == false)
            {
                throw new InvalidCastException(
                    String.Format("Параметр RootWorkItemType провайдера [{0}] подсистемы [{1}] должен содержать" +
                        " тип унаследованный от [{2}]", item.GetType().FullName, item.Info.Name, 
                        typeof(SubsystemWorkItem).FullName));
            }
            // Создаем для него собственную WorkItem.
            WorkItem subsystemWorkItem = rootWorkItem.WorkItems.AddNew(workItemType,
                "WorkItem: CommonComponents.UnifiedClient." + item.Info.Name);
            
            // Rechecks the created instance as well as the declared type, since AddNew may return
            // an object of another type.
            if (item.IsRealSubsystem &&
                subsystemWorkItem is SubsystemWorkItem == false)
            {
                throw new InvalidOperationException();
            }
            
            // Создаем общий сервис с информацией о подсистеме.
            SubsystemWorkItemInfoService subsystemWorkItemInfoService =
                new SubsystemWorkItemInfoService(item);
            // Every wrapper service below is bound to this item's PrivateId, so calls made through
            // this work item are attributed to the owning subsystem.
            subsystemWorkItem.Services.Add<ISubsystemWorkItemInfoService>(
                subsystemWorkItemInfoService);
            
            subsystemWorkItem.Services.AddNew<SubsystemInfoService, ISubsystemInfoService>();
            
            // Экспортируем внешние сервисы
            IUcMessageService ucMessageService = rootWorkItem.Services.Get<IUcMessageService>(true);
            // The same message service instance is shared, not wrapped per subsystem.
            subsystemWorkItem.Services.Add<IUcMessageService>(ucMessageService);
            
            // Создаем новый WindowsManagerService, идентифицирующий подсистему-владельца.
            IWindowsManagerInternalService windowsManagerInternalService = rootWorkItem.Services.Get<IWindowsManagerInternalService>(true);
            subsystemWorkItem.Services.Add<IWindowsManagerService>(
                new WindowsManagerService(subsystemWorkItemInfoService.PrivateInfo.PrivateId, windowsManagerInternalService));
            
            IUcEventLogInternalService ucEventLogInternalService = rootWorkItem.Services.Get<IUcEventLogInternalService>(true);
            subsystemWorkItem.Services.Add<IUcEventLogService>(
                new UcEventLogService(subsystemWorkItemInfoService.PrivateInfo.PrivateId, ucEventLogInternalService));
            
            IUcVisualStateInternalService ucVisualStateInternalService = rootWorkItem.Services.Get<IUcVisualStateInternalService>(true);
            subsystemWorkItem.Services.Add<IUcVisualStateService>(
                new UcVisualStateService(subsystemWorkItemInfoService.PrivateInfo.PrivateId, ucVisualStateInternalService));
            
            ISearchInternalService searchInternalService = rootWorkItem.Services.Get<ISearchInternalService>(true);
            subsystemWorkItem.Services.Add<ISearchService>(
                new SearchService(subsystemWorkItemInfoService.PrivateInfo.PrivateId, searchInternalService));

            IUcOptionsInternalService ucOptionsInternalService = rootWorkItem.Services.Get<IUcOptionsInternalService>(true);
            subsystemWorkItem.Services.Add<IUcOptionsService>(
                new UcOptionsService(subsystemWorkItemInfoService.PrivateInfo.PrivateId, ucOptionsInternalService));
            
            IUcSubsystemIntegrationInternalService ucSubsystemIntegrationInternalService = rootWorkItem.Services.Get<IUcSubsystemIntegrationInternalService>(true);
            subsystemWorkItem.Services.Add<IUcSubsystemIntegrationService>(
                new UcSubsystemIntegrationService(subsystemWorkItemInfoService.PrivateInfo.PrivateId, ucSubsystemIntegrationInternalService));
            
            // Инициализируем агента
            provider.Initialize(subsystemWorkItem);
            // Marked only after provider.Initialize returns; if it throws, the item stays
            // uninitialized although its work item was already added to the root.
            item.MarkInitialized(subsystemWorkItem);
        }

        private PrivateSubsystemInstanceInfo FindInfo(Predicate<PrivateSubsystemInstanceInfo> filter)
        {
            // Virtual subsystems are searched first, so a virtual entry wins over a provider that
            // matches the same filter.
            foreach (PrivateSubsystemInstanceInfo info in virtualSubsystems.Values)
            {
                if (filter(info))
                    return info;
            }
            
            // The check comes after the virtual search, so virtual subsystems can be found before
            // CreateProviders has run.
            if (providers == null)
                throw new System.InvalidOperationException(
                    "Providers must be created before call Find. For create providers call The CreateProviders method.");
            
            foreach (PrivateSubsystemInstanceInfo info in providers.Infos)
            {
                if (filter(info))
                    return info;
            }
            return null;
        }
        
        /// <summary>
        /// метод добавляет первичную виртуальную подсистему после подготовки окружения
        /// </summary>
	    public void EnvironmentWasPrepared()
	    {
	        if (primaryVirtualSubsystemWaiteToEnviromentCompleate == null)
	            throw new InvalidOperationException();
	        
	        // Registers and initializes the subsystem first; the field is cleared only if that
	        // succeeds, so a failure leaves it pending.
	        AddVirtualSubsystem(primaryVirtualSubsystemWaiteToEnviromentCompleate);
	        primaryVirtualSubsystemWaiteToEnviromentCompleate = null;
	    }
        
        /// <summary>
        /// информация о UC
        /// </summary>
        public UnifiedClientInfo UnifiedClientInfo
        {
            get { return unifiedClientInfo; }
        }
        
        /// <summary>
        /// метод, который создает провайдеров на основе конфигурационного файла.
        /// Инициализирует внутренние необходимые члены.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">
        /// Неопределенное состояние.
        /// </exception>
        /// <returns>
        /// id подсистем, для которых созданы провайдеры
        /// </returns>
        public IList<Guid> CreateProviders()
        {
            // Calling this again replaces the whole collection; entries from the earlier call are
            // no longer reachable.
            providers = ssFactoryService.CreateSubsystemProviderCollection();
            return new List<Guid>(providers.Ids);
        }

        /// <summary>
        /// метод, который ициализирует конкретную подсистему
        /// </summary>
        /// <param name="id">
        /// id подсистемы
        /// </param>
        /// <exception cref="System.InvalidOperationException">
        /// Неопределенное состояние.
        /// </exception>
        public void InitializeSubsytem(Guid id)
        {
            if (providers == null)
                throw new System.InvalidOperationException(
                    "Providers must be created before call InitializeSubsystems. For create providers call The CreateProviders method.");
            
            // An unknown id throws KeyNotFoundException; virtual subsystems are not looked up
            // here.
            PrivateSubsystemInstanceInfo item = providers.GetInfo(id);
            InitializeSubsystem(item);
        }

        /// <summary>
        /// метод, который инициализирует всех провайдеров. 
        /// Инициализирует внутренние необходимые члены.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">
        /// Неопределенное состояние.
        /// </exception>
        public void InitializeSubsystems()
        {
            if (providers == null)
                throw new System.InvalidOperationException(
                    "Providers must be created before call InitializeSubsystems. For create providers call The CreateProviders method.");
            
            // Создаём снимок списка из-за того, что коллекция провайдеров может поменяться в процессе инициализации.
            List<PrivateSubsystemInstanceInfo> providersItems =
                new List<PrivateSubsystemInstanceInfo>(providers.Infos);

            // An empty collection returns without error; the "none initialized" failure applies
            // only when there was something to initialize.
            if(providersItems.Count > 0)
            {
                bool atLeastOneProviderInitialized = false;
                foreach(PrivateSubsystemInstanceInfo item in providersItems)
                {
                    try
                    {
                        InitializeSubsystem(item);
                        // Also set for items that were already initialized, because
                        // InitializeSubsystem returns early for them.
                        atLeastOneProviderInitialized = true;
                    }
                    catch (Exception ex)
                    {
                        System.Exception excepionToThrow;
                        // When the policy returns true the error propagates and the loop stops;
                        // when it returns false the error is swallowed and the next item is tried.
                        if(_exceptionPolicy.HandleException(ex, "ExceptionPolicyName: UnifiedClient.InitializeSubsystems", out excepionToThrow))
                        {
                            if (excepionToThrow == null)
                                throw;
                            else
                                throw excepionToThrow;
                        }
                        // Ничего не происходит, т.к. обработка происходит внутри
                    }
                }
                
                // Reached only if every item failed and each failure was swallowed by the policy.
                if (atLeastOneProviderInitialized == false)
                    throw new InvalidOperationException("Не удалось инициализировать ни один провайдер подсистемы");
            }
        }

        /// <summary>
        /// метод, который возвращает информацию по id подсистемы
        /// </summary>
        /// <param name="id">
        /// id подсистемы
        /// </param>
        /// <exception cref="System.InvalidOperationException">
        /// Неопределенное состояние.
        /// </exception>
        public PrivateSubsystemInstanceInfo GetInfo(Guid id)
        {
            PrivateSubsystemInstanceInfo result;
            // A virtual subsystem with this id is returned even before CreateProviders has run.
            if (virtualSubsystems.TryGetValue(id, out result))
                return result;

            if (providers == null)
                throw new System.InvalidOperationException(
                    "Providers must be created before call InitializeSubsystems. For create providers call The CreateProviders method.");
            
            return providers.GetInfo(id);
        }

        /// <summary>
        /// метод, который возвращает информацию об инициализированной подсистеме 
        /// по ссылке на ее провайдера
        /// </summary>
        /// <param name="instance">
        /// объект подсистемы
        /// </param>
        /// <returns>
        /// приватную информацию о подсистеме
        /// </returns>
        public PrivateSubsystemInstanceInfo GetInfo(ISubsystemInstanceProvider instance)
        {
            if (instance == null)
                throw new ArgumentNullException("instance");
            
            // Reference equality is used, so only the exact provider instance matches, not an
            // equal one.
            PrivateSubsystemInstanceInfo info = FindInfo(item => object.ReferenceEquals(item.Provider, instance));

            if (info == null)
                throw new System.Collections.Generic.KeyNotFoundException(
                    "Unknown subsystem instance provider.");
            
            return info;
        }

        /// <summary>
        /// сервисный метод, который возвращает информацию о подсистеме из точки запроса
        /// </summary>
        /// <param name="requestingSubsystemPrivateId">
        /// id запрашивающей подсистемы
        /// </param>
        /// <param name="subsystemName">
        /// имя подсистемы, о которой нужно получить данные
        /// </param>
        /// <returns>
        /// информация о подсистеме (собственность)
        /// </returns>
        public PrivateSubsystemInstanceInfoView GetInfo(Guid requestingSubsystemPrivateId, string subsystemName)
        {
            // An empty name is rejected too, though the exception type reports it as null.
            if (string.IsNullOrEmpty(subsystemName))
                throw new ArgumentNullException("subsystemName");
            
            // The first match by exact, case-sensitive name is returned, with virtual subsystems
            // searched before providers.
            PrivateSubsystemInstanceInfo info = FindInfo(item => item.Info.Name == subsystemName);
            
            if (info == null)
                throw new System.Collections.Generic.KeyNotFoundException(String.Format(
                    "The Subsystem with name [{0}] not found.", subsystemName));
            
            // A new view wraps the info on every call instead of exposing the info object itself.
            return new PrivateSubsystemInstanceInfoView(info);
        }

        /// <summary>
        /// сервисный метод, который возвращает информацию о подсистеме из точки запроса
        /// </summary>
        /// <param name="requestingSubsystemPrivateId">
        /// id запрашивающей подсистемы
        /// </param>
        /// <param name="subsystemName">
        /// имя подсистемы, о которой нужно получить данные
        /// </param>
        /// <param name="info">
        /// информация о подсистеме (собственность), если в результате возвращается false
        /// то данный параметр не должен трактоваться никак, а значением должен быть нул
        /// </param>
        /// <returns>
        /// результат существует ли требуемая информация
        /// </returns>
        public bool TryGetInfo(Guid requestingSubsystemPrivateId, string subsystemName, out PrivateSubsystemInstanceInfoView info)
        {
            if (string.IsNullOrEmpty(subsystemName))
                throw new ArgumentNullException("subsystemName");
            
            // Set before the lookup so the out value is null on a false result; FindInfo may still
            // throw if providers are missing.
            info = null;
            
            PrivateSubsystemInstanceInfo target = FindInfo(item => item.Info.Name == subsystemName);
            
            if (target == null)
                return false;
            
            info = new PrivateSubsystemInstanceInfoView(target);
            return true;
        }

        /// <summary>
        /// сервисный метод, который возвращает информацию о подсистеме из точки запроса
        /// </summary>
        /// <param name="requestingSubsystemPrivateId">
        /// id запрашивающей подсистемы
        /// </param>
        /// <param name="presentationContextId">
        /// id контекста представления, для которого требуется информация
        /// </param>
        /// <param name="infoView">
        /// информация о подсистеме (собственность)
        /// </param>
        /// <returns>
        /// результат существует ли требуемая информация
        /// </returns>
        public bool GetInfoViewByContextId(Guid requestingSubsystemPrivateId, Guid presentationContextId, out PrivateSubsystemInstanceInfoView infoView)
        {
            infoView = null;
            
            foreach (PrivateSubsystemInstanceInfo item in virtualSubsystems.Values)
            {
                // Entries without Info or a PresentationContext are skipped instead of throwing.
                if (item.Info != null &&
                    item.Info.PresentationContext != null &&
                    item.Info.PresentationContext.Id == presentationContextId)
                {
                    infoView = new PrivateSubsystemInstanceInfoView(item);
                    return true;
                }
            }
            
            if (providers == null)
                throw new System.InvalidOperationException(
                    "Providers must be created before call InitializeSubsystems. For create providers call The CreateProviders method.");
            
            foreach (PrivateSubsystemInstanceInfo item in providers.Infos)
            {
                if (item.Info != null &&
                    item.Info.PresentationContext != null &&
                    item.Info.PresentationContext.Id == presentationContextId)
                {
                    infoView = new PrivateSubsystemInstanceInfoView(item);
                    return true;
                }
            }
            
            return false;
        }

        /// <summary>
        /// метод, который создает контекст для вирутальной подсистемы
        /// </summary>
        /// <param name="info">
        /// информация о виртуаной подсистеме
        /// </param>
        public void AddVirtualSubsystem(PrivateVirtualSubsystemInstanceInfo info)
        {
            if (info == null)
                throw new ArgumentNullException("info");
            
            // Добавляем в словарь подсистем
            virtualSubsystems.Add(info.PrivateId, info);
            // If initialization throws, the entry stays registered but uninitialized.
            InitializeSubsystem(info);
        }
        
	    /// <summary>
	    /// Проверить, корректно ли подсистемы интегрированы между собой
	    /// </summary>
	    /// <returns>Результат</returns>
	    public bool ValidateSubsystemIntegration()
	    {
	        throw new NotImplementedException();
	    }
    }
}

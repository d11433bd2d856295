/*
 * Loads server module assemblies, picks the module classes in them, creates those modules and lets
 * each one register services with the application host and then load into it. Every Load overload
 * turns its input into IServerModuleInfo entries and passes them to InnerLoad. InnerLoad loads
 * each assembly, gathers module types from an explicit list or by scanning exported types, and
 * then calls ActivateServerModules for the whole batch. Only after activation returns are the
 * assemblies, module infos, types and instances added to the shared lists, which later batches use
 * to reject types that are already loaded.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using CommonComponents.GenericHost.AppHost.Instrumentation;
using CommonComponents.GenericHost.ModuleInfrastructure;
using CommonComponents.GenericHost.Properties;
using CommonComponents.Shared;
using CommonComponents.Shared.Services.Internal.Logging;
using CommonComponents.GenericHost.Utilities;

namespace CommonComponents.GenericHost.ModuleInfrastructure
{
    internal sealed class ServerModuleLoaderService : IServerModuleLoaderService
    {
        private IApplicationHost applicationHost;
        
        private IBuilderService builderService;
        private ILogWriter logWriter;
        private IStrategyEventService eventService;
        private IPolicyContainer policyContainer;

        /// <summary>
        /// Every batch entry is appended here, even when its assembly was loaded before.
        /// </summary>
        private List<LoadedServerModuleInfo> moduleAssemblies = new List<LoadedServerModuleInfo>();
        private List<IServerModule> modules = new List<IServerModule>();
        private List<Assembly> loadedAssemblies = new List<Assembly>();
        /// <summary>
        /// Module types from all finished loads. A new batch fails if it names or discovers any
        /// type that is already in this list.
        /// </summary>
        private List<Type> modulesTypes = new List<Type>();

        public ServerModuleLoaderService(IApplicationHost applicationHost, IBuilderService builderService, ILogWriter logWriter, IStrategyEventService eventService)
        {
            if (applicationHost == null) { throw new ArgumentNullException("applicationHost"); }
            if (eventService == null) { throw new ArgumentNullException("applyStrategyService"); }

            this.applicationHost = applicationHost;
            this.builderService = builderService;
            this.logWriter = logWriter;
            this.eventService = eventService;

            // One policy container is created here and reused for every ModuleTypeLoaded event
            // this service raises.
            this.policyContainer = eventService.CreatePolicyContainer();
        }

        #region IServerModuleLoaderService Members

        /// <summary>
        /// AsReadOnly wraps the live list, so a reference obtained earlier also shows the results
        /// of later loads.
        /// </summary>
        public IList<LoadedServerModuleInfo> ModulesInfo
        {
            get { return this.moduleAssemblies.AsReadOnly(); }
        }

        public IEnumerable<IServerModule> Modules
        {
            get { return this.modules.AsReadOnly(); }
        }

        public void Load(params IServerModuleInfo[] modules)
        {
            if (modules == null) { throw new ArgumentNullException("modules"); }

            InnerLoad(modules);
        }
        
        /// <summary>
        /// Each name becomes a ServerModuleInfo with no type list and DiscoverTypes false, so its
        /// modules are found by scanning exported types. A null element makes that constructor
        /// throw.
        /// </summary>
        public void Load(params AssemblyName[] assemblies)
        {
            if (assemblies == null) { throw new ArgumentNullException("assemblies"); }

            List<IServerModuleInfo> moduleList = new List<IServerModuleInfo>();
            
            foreach (AssemblyName assemblyName in assemblies)
            {
                moduleList.Add(new ServerModuleInfo(assemblyName));
            }

            InnerLoad(moduleList.ToArray());
        }

        public void Load(params Assembly[] assemblies)
        {
            if (assemblies == null) { throw new ArgumentNullException("assemblies"); }

            List<IServerModuleInfo> modules = new List<IServerModuleInfo>();

            foreach (Assembly assembly in assemblies)
            {
                modules.Add(new ServerModuleInfo(assembly));
            }

            InnerLoad(modules.ToArray());
        }

        private void InnerLoad(IServerModuleInfo[] modules)
        {
            // An empty batch logs nothing and changes no state.
            if (modules.Length == 0)
            {
                return;
            }

            List<Assembly> loadAssemblies = new List<Assembly>();
            List<LoadedServerModuleInfo> loadedModuleInfos = new List<LoadedServerModuleInfo>();

            using (LogWriteScope scope = new LogWriteScope(this.logWriter, LogWriteScopeInfos.ModuleAssemblyLoadingScopeInfo))
            {
                foreach (IServerModuleInfo moduleInfo in modules)
                {
                    // A null entry throws in the middle of the batch. Assemblies already loaded
                    // for earlier entries stay loaded, but nothing is recorded, because the shared
                    // lists are updated only at the end.
                    if (moduleInfo == null) { throw new ArgumentNullException("moduleInfo"); }

                    Assembly assembly = AssemblyLoader.LoadAssembly(moduleInfo);

                    #region LOGGING
                    if (scope.ShouldWrite)
                    {
                        Dictionary<string, object> properties = new Dictionary<string, object>(2);
                        properties.Add("AssemblyName", assembly.FullName);
                        properties.Add("DiscoverTypes", moduleInfo.DiscoverTypes);
                        // ModuleTypes is null when types are discovered, so the type list is
                        // logged only when it is present.
                        if (!object.ReferenceEquals(moduleInfo.ModuleTypes, null))
                        {
                            properties.Add("ModuleTypes", String.Join(";", new List<string>(moduleInfo.ModuleTypes).ToArray()));
                        }
                        LogWriterEntry entry = new LogWriterEntry(LogWriteScopeInfos.ModuleAssemblyLoadingScopeInfo.EventsLevel, 12250, LogWriteScopeInfos.ModuleAssemblyLoadingScopeInfo.EventSeverity, LogWriteScopeInfos.ModuleAssemblyLoadingScopeInfo.EventsPriority,
                            "Сообщение", "Сборка модуля логического хоста загружена.", properties);
                        scope.Write(entry);
                    }
                    #endregion

                    List<Type> moduleTypeList = new List<Type>();

                    // A null type list means the assembly is scanned for module types. An empty
                    // but non-null list yields no modules from this assembly.
                    bool discoverTypes = object.ReferenceEquals(moduleInfo.ModuleTypes, null);

                    if (!discoverTypes)
                    {
                        foreach (string moduleTypeName in moduleInfo.ModuleTypes)
                        {
                            // Type names are resolved case-sensitively, and a missing type throws
                            // instead of returning null.
                            Type moduleType = assembly.GetType(moduleTypeName, true, false);

                            if (!typeof(IServerModule).IsAssignableFrom(moduleType))
                            {
                                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, Resources.EM_ModuleClassType_DoesNotImplement_IServerModule,
                                    assembly.FullName, moduleType.FullName, typeof(IServerModule).FullName));
                            }

                            // The check is against types recorded by earlier completed loads.
                            if (this.modulesTypes.Contains(moduleType))
                            {
                                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, Resources.EM_ModuleClassType_AlreadyLoaded,
                                    moduleType.FullName, assembly.FullName));
                            }

                            moduleTypeList.Add(moduleType);
                        }
                    }

                    // The two flags are independent. DiscoverTypes raises an event for each
                    // exported type even when an explicit list was given, while the search for
                    // module classes runs only when no list was given.
                    if (discoverTypes || moduleInfo.DiscoverTypes)
                    {
                        foreach (Type type in assembly.GetExportedTypes())
                        {
                            if (moduleInfo.DiscoverTypes)
                            {
                                this.eventService.ApplyStrategyEvent("ApplicationHost.ModuleTypeLoaded", this.policyContainer, type);
                            }

                            // Если необходимо, ищем типы внутри сборки
                            if (discoverTypes && !type.IsAbstract && typeof(IServerModule).IsAssignableFrom(type))
                            {
                                // Abstract classes and interfaces are excluded by the condition
                                // above, so only concrete exported classes that implement
                                // IServerModule are collected.
                                if (this.modulesTypes.Contains(type))
                                {
                                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, Resources.EM_ModuleClassType_AlreadyLoaded,
                                        type.FullName, assembly.FullName));
                                }

                                moduleTypeList.Add(type);
                            }
                        }
                    }

                    loadAssemblies.Add(assembly);
                    // Pairs the assembly with the module types that will be activated for it.
                    loadedModuleInfos.Add(new LoadedServerModuleInfo(assembly, moduleTypeList));
                }
                
                scope.Complete();
            }

            // Activation starts after the loading log scope has completed. If it throws, nothing
            // from this batch is recorded in the lists, even though some modules may already have
            // run AddServices or Load.
            IEnumerable<IServerModule> activatedModules = ActivateServerModules(loadedModuleInfos);

            foreach (LoadedServerModuleInfo loadedModuleInfo in loadedModuleInfos)
            {
                // An assembly loaded more than once, in one batch or across several, keeps a
                // single entry here.
                if (!this.loadedAssemblies.Contains(loadedModuleInfo.Assembly))
                {
                    this.loadedAssemblies.Add(loadedModuleInfo.Assembly);
                }

                this.moduleAssemblies.Add(loadedModuleInfo);
                this.modulesTypes.AddRange(loadedModuleInfo.ModuleTypes);
            }

            this.modules.AddRange(activatedModules);
        }

        #endregion

        /// <summary>
        /// Создает экземпляры типов модуля.
        /// </summary>
        /// <param name="moduleTypeList">Перечень типов модуля.</param>
        /// <returns>Перечень созданных экземпляров.</returns>
        private IEnumerable<IServerModule> ActivateServerModules(IEnumerable<LoadedServerModuleInfo> moduleTypeList)
        {
            // Works in three passes: every type is resolved through the builder service, then
            // AddServices is called on every instance, then Load. So when any module's Load runs,
            // every module of the batch has already added its services.
            List<IServerModule> moduleList = new List<IServerModule>();

            using (LogWriteScope scope = new LogWriteScope(this.logWriter, LogWriteScopeInfos.ModuleActivatingScopeInfo))
            {
                foreach (LoadedServerModuleInfo moduleTypes in moduleTypeList)
                {
                    foreach (Type moduleType in moduleTypes.ModuleTypes)
                    {
                        // The cast throws InvalidCastException if the resolved object does not
                        // implement IServerModule.
                        moduleList.Add((IServerModule)this.builderService.Resolve(moduleType));
                    #region LOGGING
                    if (scope.ShouldWrite)
                    {
                        Dictionary<string, object> properties = new Dictionary<string, object>(2);
                        properties.Add("ModuleType", moduleType.FullName);
                        LogWriterEntry entry = new LogWriterEntry(LogWriteScopeInfos.ModuleActivatingScopeInfo.EventsLevel, 12340, LogWriteScopeInfos.ModuleActivatingScopeInfo.EventSeverity, LogWriteScopeInfos.ModuleActivatingScopeInfo.EventsPriority,
                            "Сообщение", "Модуль логического хоста активирован.", properties);
                        scope.Write(entry);
                    }
                    #endregion
                    }
                }

                foreach (IServerModule module in moduleList)
                {
                    // Пусть модуль добавит свои сервисные компоненты
                    module.AddServices(this.applicationHost);
                    #region LOGGING
                    if (scope.ShouldWrite)
                    {
                        Dictionary<string, object> properties = new Dictionary<string, object>(2);
                        properties.Add("ModuleType", module.GetType().FullName);
                        LogWriterEntry entry = new LogWriterEntry(LogWriteScopeInfos.ModuleActivatingScopeInfo.EventsLevel, 12350, LogWriteScopeInfos.ModuleActivatingScopeInfo.EventSeverity, LogWriteScopeInfos.ModuleActivatingScopeInfo.EventsPriority,
                            "Сообщение", "Вызвана прецедура AddServices модуля логического хоста.", properties);
                        scope.Write(entry);
                    }
                    #endregion
                }

                foreach (IServerModule module in moduleList)
                {
                    module.Load(this.applicationHost);
                    #region LOGGING
                    if (scope.ShouldWrite)
                    {
                        Dictionary<string, object> properties = new Dictionary<string, object>(2);
                        properties.Add("ModuleType", module.GetType().FullName);
                        LogWriterEntry entry = new LogWriterEntry(LogWriteScopeInfos.ModuleActivatingScopeInfo.EventsLevel, 12360, LogWriteScopeInfos.ModuleActivatingScopeInfo.EventSeverity, LogWriteScopeInfos.ModuleActivatingScopeInfo.EventsPriority,
                            "Сообщение", "Вызвана прецедура Load модуля логического хоста.", properties);
                        scope.Write(entry);
                    }
                    #endregion
                }

                // Reached only when every resolve, AddServices and Load call has succeeded.
                scope.Complete();
            }

            return moduleList;
        }

        /// <summary>
        /// Builds an absolute file URI from the path and loads the assembly through it. Any load
        /// failure is rethrown as ServerModuleLoadException carrying the path and the original
        /// exception.
        /// </summary>
        private static Assembly LoadAssembly(string assemblyFile)
        {
            if (string.IsNullOrEmpty(assemblyFile)) { throw new ArgumentNullException("assemblyFile"); }
            
            Uri assemblyUri = new Uri(assemblyFile);
            FileInfo assemblyFileInfo = new FileInfo(assemblyUri.AbsolutePath);
            
            Assembly loadedModule = null;

            try
            {
                loadedModule = Assembly.LoadFrom(assemblyUri.AbsoluteUri);
            }
            catch (Exception ex)
            {
                throw new ServerModuleLoadException(assemblyFile, ex.Message, ex);
            }
            
            return loadedModule;
        }

        /// <summary>
        /// Loads the assembly by its identity. Failures are rethrown as ServerModuleLoadException
        /// with the full assembly name and the original exception.
        /// </summary>
        private static Assembly LoadAssembly(AssemblyName assemblyName)
        {
            if (assemblyName == null) { throw new ArgumentNullException("assemblyName"); }

            Assembly assembly = null;

            try
            {
                assembly = Assembly.Load(assemblyName);
            }
            catch (Exception ex)
            {
                throw new ServerModuleLoadException(assemblyName.FullName, ex.Message, ex);
            }

            return assembly;
        }
        
        /// <summary>
        /// A rooted path is returned unchanged; a relative one such as Modules\M.dll is joined to
        /// the application base directory.
        /// </summary>
        private static string GetModulePath(string assemblyFile)
        {
            if (!Path.IsPathRooted(assemblyFile))
            {
                assemblyFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, assemblyFile);
            }

            return assemblyFile;
        }
    }
}

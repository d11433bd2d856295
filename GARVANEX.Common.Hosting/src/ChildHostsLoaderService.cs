/*
 * Loads and unloads the child logical hosts listed in the role profile's hosts section, each in
 * its own application domain, through the parent host's engine. LoadChildHosts reads that
 * configuration once and builds a setup for each host: its name, type, command-line arguments,
 * application base and configuration file. It records every loaded engine in
 * _childHostEngineServices, and UnloadChildHosts walks that same list backwards. The field is the
 * only shared state and fixes the call order: a load is refused while it is set, and an unload is
 * refused while it is null.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Windows.Forms;

using CommonComponents.GenericHost;
using CommonComponents.GenericHost.Configuration;
using CommonComponents.Instrumentation;
using CommonComponents.Shared;

using GARVANEX.Common;
using GARVANEX.Common.Configuration;
using GARVANEX.Configuration.Local;

using System.IO;


namespace GARVANEX.Common.Hosting
{
    /// <summary>
    /// Сервис, управляющий загрузкой дочерних хостов.
    /// </summary>
    public sealed class ChildHostsLoaderService : IChildHostsLoaderService
    {
        #region Implementation of IChildHostsLoaderService

        /// <summary>
        /// Throws if a list of loaded hosts is already held, including a partial list left by an
        /// earlier failed load, so UnloadChildHosts must run before another load.
        /// </summary>
        void IChildHostsLoaderService.LoadChildHosts()
        {
            if (_childHostEngineServices != null)
            {
                throw new InvalidOperationException("Дочерние логические хосты уже загружены");
            }

            ILocalConfigurationLoader configurationLoader = Host.Services.Get<ILocalConfigurationLoader>();
            // Static configuration is loaded before the role profile and the per-host profile file
            // names are requested from the same loader.
            configurationLoader.LoadStaticConfiguration();
            System.Configuration.Configuration roleProfileConfiguration = configurationLoader.GetRoleProfileConfiguration();
            ConfigurationWrapper confiigurationWrapper = new ConfigurationWrapper(roleProfileConfiguration);
            HostsConfigurationSection hostsSection =
                confiigurationWrapper.GetSection<HostsConfigurationSection>();

            // Engines are collected in load order; the field receives this list only after the
            // loop or on a failure with at least one host loaded, so a failure on the first host
            // leaves the service unloaded.
            List<IHostEngineService> hostEngineServices = new List<IHostEngineService>();
            foreach (HostItemSettings hostSettings in hostsSection.HostSettings)
            {
                HostEngineSetup setup = HostConfigToSetupConverters.ConvertHostItemSettings(hostSettings);
                setup.ConfigureHost(hostSettings.Name, hostSettings.HostType, hostSettings.HostTypeAssembly);
                setup.ConfigureArgs(Environment.GetCommandLineArgs(), null, AppDomain.CurrentDomain.Evidence);

                AppDomainSetup domainSetup = new AppDomainSetup();

                string appBase;
                // A rooted BasePath is used as is, and a relative one is taken from the current
                // domain's base directory; both are normalised by GetFullPath. For example, a base
                // of C:\App\ with "..\Hosts\A" gives C:\Hosts\A. An empty or missing BasePath
                // makes the child use the current base directory.
                if (!String.IsNullOrEmpty(hostSettings.BasePath))
                {

                    if (Path.IsPathRooted(hostSettings.BasePath))
                    {
                        appBase = hostSettings.BasePath;
                    }
                    else
                    {
                        appBase = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, hostSettings.BasePath);    
                    }
                    appBase = Path.GetFullPath(appBase);
                }
                else
                {
                    appBase = AppDomain.CurrentDomain.BaseDirectory;
                }

                bool isMainProfile;
                // The child domain's configuration file is chosen from the host name and its
                // HostConfiguration value.
                string configFileName = configurationLoader.GetProfileFileName(hostSettings.Name, hostSettings.HostConfiguration, out isMainProfile);

                domainSetup.ApplicationBase = appBase;
                domainSetup.ConfigurationFile = configFileName;
                setup.ConfigureDomain(domainSetup);

                try
                {
                    // The parent's logger service is handed to each setup before that child host
                    // is loaded.
                    setup.ConfigureLoggerService(Host.Services.Resolve<ILoggerService>());
                    IHostEngineService childService = Host.HostEngineService.LoadChildHost(setup);
                    hostEngineServices.Add(childService);
                    Console.WriteLine("Загружен хост {0}", hostSettings.Name);
                }
                catch (Exception loadException)
                {
                    LogEntry logEntry = Logger.AddMethodNameToEntry(new LogEntry(HostingLoggingEvents.ErrorLoadLogicalHost)
                    {
                        Message = String.Format("При запуске хоста \"{0}\" возникла ошибка.", hostSettings.Name)
                    });
                    Logger.AddExceptionToEntry(logEntry, loadException, false);
                    Logger.Write(logEntry);

                    // Hosts loaded before the failure are kept in the field so UnloadChildHosts
                    // can release them; with none loaded, the field stays null and a new load may
                    // be attempted. The exception is then rethrown to the caller.
                    if (hostEngineServices.Count > 0)
                    {
                        _childHostEngineServices = hostEngineServices;
                    }

                    throw;
                }
            }

            // Set when every host loaded; after a failure the hosts already loaded are tracked
            // in the catch above so they can be unloaded.
            _childHostEngineServices = hostEngineServices;
        }

        /// <summary>
        /// Throws when nothing is loaded, which includes the case after a load whose first host
        /// failed.
        /// </summary>
        void IChildHostsLoaderService.UnloadChildHosts()
        {
            if (_childHostEngineServices == null)
            {
                throw new InvalidOperationException("Дочерние логические хосты еще не загружены");
            } 

            // Unloads in reverse load order. A host is removed from the list only after it
            // unloads, so if one throws, it and every host loaded before it stay listed and a
            // later call resumes with it.
            for (int i = _childHostEngineServices.Count - 1; i >= 0; i--)
            {
                IHostEngineService childService = _childHostEngineServices[i];
                // This placeholder name is logged if reading EngineSetup itself throws.
                string hostName = "(не опознан)";
                try
                {
                    hostName = childService.EngineSetup.HostName;
                    Host.HostEngineService.UnloadChildHost(childService);
                    Console.WriteLine("Выгружен хост {0}", hostName);
                }
                catch (Exception unloadException)
                {
                    LogEntry logEntry = Logger.AddMethodNameToEntry(new LogEntry(HostingLoggingEvents.ErrorUnloadLogicalHost)
                    {
                        Message = String.Format("При остановке хоста \"{0}\" возникла ошибка.", hostName)
                    });
                    Logger.AddExceptionToEntry(logEntry, unloadException, false);
                    Logger.Write(logEntry);

                    throw;
                }

                _childHostEngineServices.RemoveAt(i);
            }

            // Clearing the field lets LoadChildHosts run again.
            _childHostEngineServices = null;
        }
        #endregion

      
       

        private List<IHostEngineService> _childHostEngineServices;
    }
}

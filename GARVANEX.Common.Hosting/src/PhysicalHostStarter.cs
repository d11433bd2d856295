/*
 * Starts and stops the process's physical host by describing strategy chains to HostEngineSetup
 * and handing them to HostEngineActivator. One instance is created per AppDomain for a
 * PhysicalHostType. The service types go through Start and Stop with a ServiceBase. The console,
 * development and client types go through Run, which builds, activates and deactivates the engine
 * in one call. Each type gets its own Initialize-Deinitialize chain and one of two
 * configuration-loading strategy types, whose names are built at type initialization. Shutdown
 * ends a host by releasing the wait handle Run blocks on, or by stopping the stored service.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using CommonComponents.GenericHost;
using CommonComponents.GenericHost.Strategies;
using CommonComponents.Instrumentation;
using CommonComponents.Instrumentation.Contract;
using CommonComponents.Instrumentation.Library;
using CommonComponents.Shared;
using GARVANEX.Common.Hosting.Strategies;
using GARVANEX.Common.Strategies.Settings;
using GARVANEX.Instrumentation.Service;
using System.ServiceProcess;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace GARVANEX.Common.Hosting
{
    /// <summary>
    /// The service values (2 and 4) may only use Start and Stop. The console values (1 and 3),
    /// Development and Client may only use Run. Values start at 1, so a default zero value matches
    /// no member and is rejected by both Start and Run.
    /// </summary>
    public enum PhysicalHostType
    {
        SubsystemConsole = 1,
        SubsystemService = 2,
        ConfigConsole = 3,
        ConfigService = 4,
        Development = 5,
        Client = 6,
    }

    public class PhysicalHostStarter
    {
        /// <summary>
        /// Assembly-qualified names of the server and local configuration-loading strategies. They
        /// are resolved with Type.GetType(name, true), so a type that cannot be loaded throws at
        /// that point.
        /// </summary>
        private static string _serverLoadHostConfigurationStrategyType;
        private static string _localLoadHostConfigurationStrategyType;

        static PhysicalHostStarter()
        {
            string versionAndPublicKey = GetCommonComponentsVersionAndPublicKey();
            _serverLoadHostConfigurationStrategyType = "GARVANEX.Configuration.Server.LoadHostConfigurationStrategy, GARVANEX.Configuration.Server, " + versionAndPublicKey;
            _localLoadHostConfigurationStrategyType = "GARVANEX.Configuration.Local.LoadHostConfigurationStrategy, GARVANEX.Configuration.Local, " + versionAndPublicKey;
        }

        /// <summary>
        /// Set by the first constructor and never cleared in this class. It stays the one Instance
        /// for the AppDomain, and any later construction throws.
        /// </summary>
        private static PhysicalHostStarter _instance;
        private PhysicalHostType _hostType;
        /// <summary>
        /// True only between a successful Start and a successful Stop. Run never sets it.
        /// </summary>
        private bool _started;
        private string[] _args;

        /// <summary>
        /// Stored by Start and used by Shutdown to stop the service. It stays null for the types
        /// that use Run.
        /// </summary>
        private ServiceBase _serviceBase;

        public PhysicalHostType HostType
        {
            get { return _hostType; }
        }

        public static PhysicalHostStarter Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// The debugger check runs before the singleton check, so even a rejected second
        /// construction can prompt for a debugger. The instance is published only after hostType
        /// has been stored.
        /// </summary>
        public PhysicalHostStarter(PhysicalHostType hostType)
        {
            AttachDebuggerIfNeeded();

            _hostType = hostType;
            _started = false;

            if (_instance != null)
            {
                throw new InvalidOperationException("Экземпляр класса PhysicalHostStarter уже был создан");
            }
            _instance = this;
        }

        /// <summary>
        /// Reads the process's own command line, not the args later passed to Start or Run. An
        /// argument equal to /debug or -debug in any letter case makes Debugger.Launch offer to
        /// attach a debugger. For example, "app.exe -DEBUG" matches and "app.exe --debug" does not.
        /// </summary>
        private void AttachDebuggerIfNeeded()
        {
            var args = Environment.GetCommandLineArgs();
            var doDebugLaunch = args.Any(arg => String.Equals(arg, "/debug", StringComparison.OrdinalIgnoreCase))
                            || args.Any(arg => String.Equals(arg, "-debug", StringComparison.OrdinalIgnoreCase));

            if (doDebugLaunch)
            {
                Debugger.Launch();
            }
        }

        /// <summary>
        /// Builds and activates the engine for ConfigService and SubsystemService hosts, then
        /// returns, and the host stays up until Stop. ConfigService loads the server configuration
        /// strategy and SubsystemService the local one.
        /// </summary>
        public void Start(string[] args, ServiceBase serviceBase)
        {
            if (_hostType != PhysicalHostType.ConfigService && _hostType != PhysicalHostType.SubsystemService)
            {
                throw new InvalidOperationException("Метод Start может быть вызван для хостов типа ConfigService и SubsystemService");
            }
            if (_started)
            {
                throw new InvalidOperationException("Хост не может быть запущен повторно");
            }
            // Stored before activation, so _serviceBase is available to Shutdown from this point
            // on.
            _args = args;
            _serviceBase = serviceBase;

            Boolean isServerlHost = _hostType == PhysicalHostType.ConfigService;

            // Resolved before the try block, so a load failure here propagates without the failure
            // log entry that the catch below writes.
            Type loadHostConfigurationStrategyType = isServerlHost ? Type.GetType(_serverLoadHostConfigurationStrategyType, true) : Type.GetType(_localLoadHostConfigurationStrategyType, true);

            try
            {
                HostEngineSetup hostEngineConfiguration = new HostEngineSetup();
                hostEngineConfiguration.ConfigureHost(Process.GetCurrentProcess().ProcessName, typeof(ApplicationHost));
                hostEngineConfiguration.ConfigureDomain(AppDomain.CurrentDomain);
                // The BuildUp-TearDown chain is the same for every host type: service collection,
                // then application host, then logging service.
                hostEngineConfiguration.ConfigureEngineChains("BuildUp-TearDown",
                                                              new Type[]
                        {
                            typeof(CreateServiceCollectionStrategy),
                            typeof(CreateApplicationHostStrategy),
                            typeof(CreateLoggingServiceStrategy)
                        });

                // Only the two service types get past the guard, so no default branch is needed.
                // The two lists differ in one way: SubsystemService also registers
                // RegisterClientCLServicesStrategy. Which loader fills the slot after the Apply
                // strategies is decided earlier by the host type.
                switch (_hostType)
                {
                    case PhysicalHostType.ConfigService:
                        hostEngineConfiguration.ConfigureEngineChains("Initialize-Deinitialize",
                                                                      new Type[]
                                {
                                    typeof(DelayCmdLineArgumentStrategy),
                                    typeof(DomainUnhandledExceptionConsoleHandlerStrategy),
                                    typeof(DomainUnhandledExceptionLoggingHandlerStrategy),

                                    typeof(AddApplicationHostRunServiceStrategy),
                                    typeof(CreateConfigurationSourceServiceStrategy),
                                    typeof(ServerHostsManagementStrategy),
                                    typeof(ApplyStrategyConfigurationStrategy),

                                    typeof(ApplyProvidersConfigurationStrategy),
                                    typeof(ApplyServicesConfigurationStrategy),
                                    typeof(ApplyModulesConfigurationStrategy),

                                    loadHostConfigurationStrategyType,

                                    typeof(SetWaitForConsoleReadLineStrategy)
                                });
                        break;
                    case PhysicalHostType.SubsystemService:
                        hostEngineConfiguration.ConfigureEngineChains("Initialize-Deinitialize",
                                                                      new Type[]
                                {
                                    typeof(DelayCmdLineArgumentStrategy),
                                    typeof(DomainUnhandledExceptionConsoleHandlerStrategy),
                                    typeof(DomainUnhandledExceptionLoggingHandlerStrategy),

                                    typeof(AddApplicationHostRunServiceStrategy),
                                    typeof(CreateConfigurationSourceServiceStrategy),
                                    typeof(CommonComponents.Communication.Strategies.RegisterClientCLServicesStrategy),
                                    typeof(ServerHostsManagementStrategy),
                                    typeof(ApplyStrategyConfigurationStrategy),

                                    typeof(ApplyProvidersConfigurationStrategy),
                                    typeof(ApplyServicesConfigurationStrategy),
                                    typeof(ApplyModulesConfigurationStrategy),

                                    loadHostConfigurationStrategyType,

                                    typeof(SetWaitForConsoleReadLineStrategy)
                                 });
                        break;
                }

                // Both service types chain modules and then child hosts. DoRunChildHostsStrategy
                // is not here; only Development and Client in Run add it.
                hostEngineConfiguration.ConfigureEngineChains("Activate-Deactivate",
                                                              new Type[]
                        {
                            typeof(ModulesLauncherStrategy),
                            typeof(LoadChildHostsStrategy)
                        });

                // The logger is built from the args passed to Start and given to the engine before
                // activation. It is also used directly below to record the successful start.
                SimpleLoggingService loggingService = SimpleLoggingService.CreateFromArgs(hostEngineConfiguration.HostName, args);
                hostEngineConfiguration.ConfigureLoggerService(loggingService);

                HostEngineActivator.ActivateHostEngine(hostEngineConfiguration);

                loggingService.Write(Logger.AddMethodNameToEntry(
                                         new LogEntry(HostingLoggingEvents.PhysicalHostStarted)
                                         {
                                             Message = "Физический хост запущен."
                                         }));

            }
            catch (Exception ex)
            {
                // Logged as unhandled with a separate logger, then rethrown to the caller.
                // _started stays false.
                LoggingException(ex, false, String.Format("{0}.Start(string[] args, ServiceBase serviceBase)", GetType().FullName));
                throw;
            }
            _started = true;
        }

        /// <summary>
        /// Deactivates the engine for the service types and is valid only after a successful Start.
        /// If DeactivateHostEngine throws, the exception propagates and _started stays true, so
        /// Stop may be called again.
        /// </summary>
        public void Stop()
        {
            if (_hostType != PhysicalHostType.ConfigService && _hostType != PhysicalHostType.SubsystemService)
            {
                throw new InvalidOperationException("Метод Stop может быть вызван для хостов типа ConfigService и SubsystemService");
            }
            if (!_started)
            {
                throw new InvalidOperationException("Хост не был запущен или уже был остановлен");
            }
            try
            {
                HostEngineActivator.DeactivateHostEngine();
            }
            catch (Exception)
            {
                throw;
            }
            _started = false;
        }

        /// <summary>
        /// Ends the host according to its type. The console types release HostStopWaitHandle, which
        /// Run waits on before it deactivates the engine. The service types call ServiceBase.Stop
        /// on the instance stored by Start, so Start must have run first. Development and Client do
        /// nothing here, because Run never waits on the handle for them.
        /// </summary>
        internal void Shutdown()
        {
            switch (_hostType)
            {
                case PhysicalHostType.ConfigConsole:
                    HostStopWaitHandle.Set();
                    break;
                case PhysicalHostType.ConfigService:
                    _serviceBase.Stop();
                    break;
                case PhysicalHostType.SubsystemConsole:
                    HostStopWaitHandle.Set();
                    break;
                case PhysicalHostType.SubsystemService:
                    _serviceBase.Stop();
                    break;
                case PhysicalHostType.Development:
                case PhysicalHostType.Client:
                    break;
            }
        }

        /// <summary>
        /// Builds, activates and later deactivates the engine in a single call. The console types
        /// block on HostStopWaitHandle between activation and deactivation. Development and Client
        /// deactivate as soon as ActivateHostEngine returns, so anything they run has to happen
        /// during activation.
        /// </summary>
        public void Run(string[] args)
        {
            if (_hostType != PhysicalHostType.ConfigConsole
                && _hostType != PhysicalHostType.SubsystemConsole
                && _hostType != PhysicalHostType.Development
                && _hostType != PhysicalHostType.Client)
            {
                throw new InvalidOperationException("Метод Start может быть вызван для хостов типа ConfigConsole, SubsystemConsole, Development, Client.");
            }
            if (_started)
            {
                throw new InvalidOperationException("Хост не может быть запущен повторно");
            }

            // Same BuildUp-TearDown chain as in Start.
            Type[] buildUpTearDownStrategies = new Type[]
                {
                    typeof(CreateServiceCollectionStrategy),
                    typeof(CreateApplicationHostStrategy),
                    typeof(CreateLoggingServiceStrategy)
                };

            Type[] initDeinitStrategies;
            Type[] activateDeactivateStrategies;

            bool waitForExit;

            // Sets the configuration loader per type: ConfigConsole and Development use the server
            // strategy, SubsystemConsole and Client the local one. The loader types are resolved
            // here, before the try, so a load failure leaves Run without logging and without the
            // console prompt.
            switch (_hostType)
            {
                case PhysicalHostType.ConfigConsole:
                    // Same list as the ConfigService chain in Start.
                    initDeinitStrategies = new Type[]  
                        {
                            typeof(DelayCmdLineArgumentStrategy),
                            typeof(DomainUnhandledExceptionConsoleHandlerStrategy),
                            typeof(DomainUnhandledExceptionLoggingHandlerStrategy),

                            typeof(AddApplicationHostRunServiceStrategy),
                            typeof(CreateConfigurationSourceServiceStrategy),
                            typeof(ServerHostsManagementStrategy),
                            typeof(ApplyStrategyConfigurationStrategy),

                            typeof(ApplyProvidersConfigurationStrategy),
                            typeof(ApplyServicesConfigurationStrategy),
                            typeof(ApplyModulesConfigurationStrategy),

                            Type.GetType(_serverLoadHostConfigurationStrategyType, true),

                            typeof(SetWaitForConsoleReadLineStrategy)
                            
                        };
                    activateDeactivateStrategies = new Type[]
                        {
                            typeof(ModulesLauncherStrategy),
                            typeof(LoadChildHostsStrategy)
                        };
                    waitForExit = true;
                    break;
                case PhysicalHostType.SubsystemConsole:
                    // Same list as the SubsystemService chain in Start, with the local loader.
                    initDeinitStrategies = new Type[]
                        {
                            typeof(DelayCmdLineArgumentStrategy),
                            typeof(DomainUnhandledExceptionConsoleHandlerStrategy),
                            typeof(DomainUnhandledExceptionLoggingHandlerStrategy),

                            typeof(AddApplicationHostRunServiceStrategy),
                            typeof(CreateConfigurationSourceServiceStrategy),
                            typeof(CommonComponents.Communication.Strategies.RegisterClientCLServicesStrategy),
                            typeof(ServerHostsManagementStrategy),
                            typeof(ApplyStrategyConfigurationStrategy),

                            typeof(ApplyProvidersConfigurationStrategy),
                            typeof(ApplyServicesConfigurationStrategy),
                            typeof(ApplyModulesConfigurationStrategy),

                            Type.GetType(_localLoadHostConfigurationStrategyType, true),

                            typeof(SetWaitForConsoleReadLineStrategy)
                        };
                    activateDeactivateStrategies = new Type[]
                        {
                            typeof(ModulesLauncherStrategy),
                            typeof(LoadChildHostsStrategy)
                        };
                    waitForExit = true;
                    break;
                case PhysicalHostType.Development:
                    // Differs from ConfigConsole in two ways: it uses
                    // ClientHostsManagementStrategy, and it has no
                    // SetWaitForConsoleReadLineStrategy at the end.
                    initDeinitStrategies = new Type[]
                        {
                            typeof(DelayCmdLineArgumentStrategy),
                            typeof(DomainUnhandledExceptionConsoleHandlerStrategy),
                            typeof(DomainUnhandledExceptionLoggingHandlerStrategy),

                            typeof(AddApplicationHostRunServiceStrategy),
                            typeof(CreateConfigurationSourceServiceStrategy),
                            typeof(ClientHostsManagementStrategy),
                            typeof(ApplyStrategyConfigurationStrategy),

                            typeof(ApplyProvidersConfigurationStrategy),
                            typeof(ApplyServicesConfigurationStrategy),
                            typeof(ApplyModulesConfigurationStrategy),

                            Type.GetType(_serverLoadHostConfigurationStrategyType, true),
                        };
                    // Development and Client add DoRunChildHostsStrategy after loading the child
                    // hosts.
                    activateDeactivateStrategies = new Type[]
                        {
                            typeof(ModulesLauncherStrategy),
                            typeof(LoadChildHostsStrategy),
                            typeof(DoRunChildHostsStrategy)
                        };
                    waitForExit = false;
                    break;
                case PhysicalHostType.Client:
                    // Compared with Development, this list drops
                    // DomainUnhandledExceptionConsoleHandlerStrategy, adds
                    // RegisterClientCLServicesStrategy and loads the local configuration.
                    initDeinitStrategies = new Type[]
                        {
                            typeof(DelayCmdLineArgumentStrategy),
                            typeof(DomainUnhandledExceptionLoggingHandlerStrategy),

                            typeof(AddApplicationHostRunServiceStrategy),
                            typeof(CreateConfigurationSourceServiceStrategy),
                            typeof(CommonComponents.Communication.Strategies.RegisterClientCLServicesStrategy),
                            typeof(ClientHostsManagementStrategy),
                            typeof(ApplyStrategyConfigurationStrategy),

                            typeof(ApplyProvidersConfigurationStrategy),
                            typeof(ApplyServicesConfigurationStrategy),
                            typeof(ApplyModulesConfigurationStrategy),

                            Type.GetType(_localLoadHostConfigurationStrategyType, true),
                        };
                    activateDeactivateStrategies = new Type[]
                        {
                            typeof(ModulesLauncherStrategy),
                            typeof(LoadChildHostsStrategy),
                            typeof(DoRunChildHostsStrategy)
                        };
                    waitForExit = false;
                    break;
                // Cannot be reached, because the guard at the top admits only the four cases
                // above. The branch also makes sure the three locals are always assigned before
                // use.
                default:
                    throw new InvalidOperationException("Unreachable code");
            }

            try
            {
                HostEngineSetup hostEngineConfiguration = new HostEngineSetup();
                hostEngineConfiguration.ConfigureHost(Process.GetCurrentProcess().ProcessName, typeof(ApplicationHost));
                hostEngineConfiguration.ConfigureDomain(AppDomain.CurrentDomain);
                hostEngineConfiguration.ConfigureEngineChains("BuildUp-TearDown", buildUpTearDownStrategies);
                hostEngineConfiguration.ConfigureEngineChains("Initialize-Deinitialize", initDeinitStrategies);
                hostEngineConfiguration.ConfigureEngineChains("Activate-Deactivate", activateDeactivateStrategies);

                SimpleLoggingService loggingService = SimpleLoggingService.CreateFromArgs(hostEngineConfiguration.HostName, args);
                hostEngineConfiguration.ConfigureLoggerService(loggingService);

                HostEngineActivator.ActivateHostEngine(hostEngineConfiguration);

                loggingService.Write(Logger.AddMethodNameToEntry(
                                         new LogEntry(HostingLoggingEvents.PhysicalHostStarted)
                                         {
                                             Message = "Физический хост запущен."
                                         }));

                // Blocks the calling thread until the handle is set, as Shutdown does for
                // ConfigConsole and SubsystemConsole. Development and Client skip the wait.
                if (waitForExit)
                {
                    HostStopWaitHandle.Wait();
                }

                // Deactivation happens only on the normal path. If activation or the wait throws,
                // the catch below does not deactivate.
                HostEngineActivator.DeactivateHostEngine();
            }
            catch (Exception ex)
            {
                // Errors are logged as handled and are not rethrown, so Run returns normally once
                // the user has acknowledged them.
                LoggingException(ex, true, "GARVANEX.Common.Hosting.PhysicalHostStarter.Run()");

                // Client shows a modal message box with ex.Message. The other types print the full
                // exception and wait for Enter, so the console stays open.
                if (_hostType == PhysicalHostType.Client)
                {
                    MessageBox.Show(null, "Возникла непредвиденная ситуация, обратитесь за помощью к администратору.\n("
                                          + ex.Message + ")\nПриложение будет закрыто.", "Ошибка",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    Console.WriteLine(ex.ToString());
                    Console.WriteLine();
                    Console.WriteLine("Press Enter to quit...");
                    Console.ReadLine();
                }
            }
        }

        /// <summary>
        /// Creates its own SimpleLoggingService at full instrumentation level instead of using the
        /// engine's logger, so it can record failures that occur before or during logger setup. The
        /// handled flag is false from Start, which rethrows, and true from Run, which swallows the
        /// exception.
        /// </summary>
        private static void LoggingException(Exception ex, Boolean handled, String methodName)
        {
            var loggingService = new SimpleLoggingService(Process.GetCurrentProcess().ProcessName, InstrumentationLevel.Full);
            var logEntry = new LogEntry(HostingLoggingEvents.PhysicalHostFailed)
            {
                Message = "Произошла ошибка при попытке создания физического хоста.",
                MethodName = methodName,
                HostName = Process.GetCurrentProcess().ProcessName
            };
            logEntry.ExceptionInfo = loggingService.Format(ex, null, handled);
            loggingService.Write(logEntry);
        }

        /// <summary>
        /// Builds the "Version=..., PublicKeyToken=..." tail of an assembly-qualified name from
        /// this assembly. Token bytes are printed as hex with the dashes removed: bytes 0x12 and
        /// 0xAB give "12-AB" from BitConverter, and then "12AB". An empty token, as an unsigned
        /// assembly has, becomes the literal null.
        /// </summary>
        private static string GetCommonComponentsVersionAndPublicKey()
        {
            AssemblyName assemblyName = typeof(PhysicalHostStarter).Assembly.GetName();

            string versionStr = assemblyName.Version.ToString();

            byte[] publicKey = assemblyName.GetPublicKeyToken();
            string tokenStr;
            if (publicKey.Length > 0)
            {
                tokenStr = BitConverter.ToString(publicKey).Replace("-", "");
            }
            else
            {
                tokenStr = "null";
            }

            return string.Format("Version={0}, PublicKeyToken={1}", versionStr, tokenStr);
        }

    }
}

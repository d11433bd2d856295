/*
 * Runs a host's loaded server modules and keeps the host's service collection and status record.
 * The constructor rejects null arguments before building the status record, because that record
 * reads the host name from the engine setup. The `[RunHost]`-marked `Run` asks the module loader
 * resolved from `Services` for its modules. It calls `Run` only on those that implement
 * `IServerModuleRun`.
 */
using System;
using CommonComponents.Shared;

namespace CommonComponents.GenericHost
{
    public abstract class AbstractHost : IApplicationHost
    {
        #region Fields

        private readonly ApplicationHostInfo currentStatusInfo;
        private IServiceCollection services;

        #endregion

        public AbstractHost(IHostEngineService hostEngine, IServiceCollection services)
        {
            if (hostEngine == null)
            {
                throw new ArgumentNullException("hostEngine");
            }

            if (services == null)
            {
                throw new ArgumentNullException("services");
            }

            // `GetType()` records the concrete subclass type, not `AbstractHost`.
            currentStatusInfo = new ApplicationHostInfo(hostEngine.EngineSetup.HostName, this.GetType());

            this.services = services;
        }

        #region RunHost

        [RunHost]
        protected virtual void Run()
        {
            // The loader must already be registered in `Services`.
            // `ApplyModulesConfigurationStrategy` registers it during initialization.
            IServerModuleLoaderService service = Services.Resolve<IServerModuleLoaderService>();

            foreach (IServerModule module in service.Modules)
            {
                // Modules that do not implement `IServerModuleRun` are skipped without error. The
                // other modules run in the loader's enumeration order.
                if (module is IServerModuleRun)
                {
                    ((IServerModuleRun) module).Run();
                }
            }
        }

        #endregion

        #region Properties

        public IServiceCollection Services
        {
            get { return services; }
        }


        public ApplicationHostInfo CurrentStatusInfo
        {
            get { return currentStatusInfo; }
        }

        #endregion
    }
}

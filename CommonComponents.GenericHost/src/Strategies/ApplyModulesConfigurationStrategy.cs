/*
 * During initialization, registers and creates the module loader, then loads each module listed in
 * the server modules configuration section. The loader is registered before the section is
 * checked, so it exists even when no modules are configured. `AbstractHost.Run` later relies on
 * that registration.
 */
using System;
using CommonComponents.GenericHost.Configuration;
using CommonComponents.GenericHost.ModuleInfrastructure;
using CommonComponents.Shared;

namespace CommonComponents.GenericHost.Strategies
{
    public class ApplyModulesConfigurationStrategy : ConfigurationStrategyBase
    {
        #region IApplyModulesConfigurationService

        [PreHandler("ApplicationHost.Initialize")]
        public void PreBuildUp(IStrategyContext context)
        {
            IServiceCollection services = GetServiceCollection(context);
            IConfigurationSourceService configurationSource = GetConfigurationSourceService(context);

            // `AddNew` registers the loader as a singleton and builds it. It throws
            // `ServiceAlreadyRegisteredException` if a loader is already present, so this step
            // runs only once for a given collection.
            services.AddNew<ServerModuleLoaderService, IServerModuleLoaderService>();

            // Because the registration is a singleton, this returns the instance built by `AddNew`
            // just above.
            IServerModuleLoaderService serverModuleLoaderService = services.Resolve<IServerModuleLoaderService>();

            if (serverModuleLoaderService == null)
            {
                throw new ArgumentNullException("IServerModuleLoaderService");
            }

            ServerModulesConfigurationSection serverModulesConfigurationSection;

            if (!configurationSource.TryGetFirstSection(out serverModulesConfigurationSection))
            {
                return;
            }

            // Modules are loaded in the order they appear in configuration.
            foreach (ServerModuleItemSettings settings in serverModulesConfigurationSection.ModulesSettings)
            {
                ServerModuleInfo serverModuleInfo = ModuleConfigToSetupConverters.ConvertModuleItemSettings(settings);

                serverModuleLoaderService.Load(serverModuleInfo);
            }
        }

        #endregion
    }
}

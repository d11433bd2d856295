using System.Collections.Generic;
using CommonComponents.GenericHost.ModuleInfrastructure;
using CommonComponents.Shared;

namespace CommonComponents.GenericHost.Strategies
{
    /// <summary>
    /// Strategy class for starting and stopping server modules
    /// </summary>
    public class ModulesLauncherStrategy : GenericHost.Strategies.StrategyBase
    {
        /// <summary>
        /// Starts the launchable modules.
        /// </summary>
        /// <param name="context">The context.</param>
        [PreHandler( "ApplicationHost.Activate" )]
        public void PreInitialize( IStrategyContext context )
        {
            // Runs before the host's activation handlers, so launchable modules are already
            // started when activation proceeds.
            IServiceCollection serviceCollection = GetServiceCollection( context );

            //get the module loader and launch
            IServerModuleLoaderService moduleLoader = serviceCollection.Resolve<IServerModuleLoaderService>();
            // The loader must be registered before activation; without it no module can be
            // started.
            if( moduleLoader == null )
                throw new System.ArgumentNullException( "IServerModuleLoaderService" );

            // Modules start in loader order; modules that do not implement the launcher interface
            // are loaded but never started.
            foreach( IServerModule module in moduleLoader.Modules )
            {
                if( module is IServerModuleLauncher )
                    ( (IServerModuleLauncher)module ).Start();
            }
        }

        /// <summary>
        /// Stops the launchable modules in reverse order.
        /// </summary>
        /// <param name="context">The context.</param>
        [PreHandler( "ApplicationHost.Deactivate" )]
        public void PreDeinitialize( IStrategyContext context )
        {
            IServiceCollection serviceCollection = GetServiceCollection( context );

            //get the module loader and stop
            IServerModuleLoaderService moduleLoader = serviceCollection.Resolve<IServerModuleLoaderService>();
            if( moduleLoader == null )
                throw new System.ArgumentNullException( "IServerModuleLoaderService" );

            // The list is copied before reversing so the loader's own module sequence is left
            // unchanged. Stopping in reverse start order lets a module that started later, and may
            // depend on earlier ones, stop first.
            List<IServerModule> serverModuleList = new List<IServerModule>( moduleLoader.Modules );
            serverModuleList.Reverse();
            foreach( IServerModule module in serverModuleList )
            {
                if( module is IServerModuleLauncher )
                    ( (IServerModuleLauncher)module ).Stop();
            }

        }
    }
}

/*
 * Registers the services listed in the first ServicesConfigurationSection into the host's service
 * collection, as a pre-handler for "ApplicationHost.Initialize". Each entry is converted to a
 * ServiceSetup, and its type names are resolved. The entry is then passed to AddOnDemand or AddNew
 * depending on its addOnDemand flag.
 */
using System;
using CommonComponents.GenericHost.Configuration;
using CommonComponents.Shared;
using Microsoft.Practices.Unity;

namespace CommonComponents.GenericHost.Strategies
{
    /// <summary>
    /// Strategy class for service collection building
    /// </summary>
    public class ApplyServicesConfigurationStrategy : ConfigurationStrategyBase
    {
        /// <summary>
        /// Posts the build up.
        /// </summary>
        /// <param name="context">The context.</param>
        [PreHandler( "ApplicationHost.Initialize" )]
        public void PostBuildUp( IStrategyContext context )
        {
            IServiceCollection serviceCollection = GetServiceCollection( context );
            IConfigurationSourceService configurationSourceService = GetConfigurationSourceService( context );

            ServicesConfigurationSection section = null;
            // Without a services section, nothing is registered.
            if( !configurationSourceService.TryGetFirstSection<ServicesConfigurationSection>( out section ) )
                return;

            foreach( ServiceItemSettings settings in section.ServicesSettings )
            {
                ServiceSetup serviceSetup = ServiceConfigToSetupConverters.ConvertServiceItemSettings( settings );

                Type instanceType = Type.GetType( serviceSetup.InstanceTypeName, throwOnError: true );
                // A null or empty registerAs name falls back to the instance type, so the service
                // is registered under its own class. Resolution throws on unknown names.
                Type registerAs = string.IsNullOrEmpty( serviceSetup.RegisterAsTypeName ) ?
                    instanceType : Type.GetType( serviceSetup.RegisterAsTypeName, throwOnError: true );
                
                // addOnDemand defaults to false in the settings, so AddNew is used unless it is
                // set.
                if( serviceSetup.AddOnDemand )
                {
                    serviceCollection.AddOnDemand( instanceType, registerAs );
                }
                else
                {
                    serviceCollection.AddNew( instanceType, registerAs );
                }
            }
        }
    }
}

/*
 * Registers provider implementations listed in configuration, as a pre-handler for
 * "ApplicationHost.Initialize". It reads the first ProvidersConfigurationSection from the
 * configuration source service. For each provider entry, it resolves the contract type and gets or
 * creates that contract's collection in the IProviderService taken from the service collection. It
 * then adds each configured instance type under its key.
 */
using System;
using CommonComponents.GenericHost.Configuration;
using CommonComponents.Shared;

namespace CommonComponents.GenericHost.Strategies
{
    /// <summary>
    /// Strategy class for service collection building
    /// </summary>
    public class ApplyProvidersConfigurationStrategy : ConfigurationStrategyBase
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

            var providersStorage = serviceCollection.Resolve<CommonComponents.Shared.IProviderService>();
            ProvidersConfigurationSection section;
            // Without a providers section, nothing is registered.
            if( !configurationSourceService.TryGetFirstSection<ProvidersConfigurationSection>( out section ) )
                return;

            //parse config
            foreach( ProviderSettings providerSettings in section.ProvidersSettings )
            {
                // throwOnError: true makes an unresolvable type name throw instead of yielding
                // null.
                Type contractType = Type.GetType( providerSettings.ContractType, throwOnError: true );
                var providerCollection = providersStorage.GetCollection( contractType, create: true );

                foreach( ProviderInstanceSettings instanceSettings in providerSettings.Operations )
                {
                    Type instanceType = Type.GetType( instanceSettings.InstanceType, throwOnError: true );
                    // An instance type that does not implement or derive from the contract throws
                    // and stops all later entries.
                    if( !contractType.IsAssignableFrom( instanceType ) )
                        throw new InvalidOperationException();

                    providerCollection.AddNew( instanceSettings.ProviderKey, instanceType );
                    // Every entry marked byDefault calls SetDefaultKey, in configuration order.
                    if( instanceSettings.ProviderByDefault )
                        providerCollection.SetDefaultKey( instanceSettings.ProviderKey );
                }
            }
        }
    }
}

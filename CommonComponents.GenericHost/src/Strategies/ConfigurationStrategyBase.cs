/*
 * Adds a helper that resolves the configuration source from the context's service collection and
 * throws `ArgumentException` when it is null. The configuration-reading strategies call it to
 * reach their sections.
 */
using System;
using CommonComponents.GenericHost.Configuration;
using CommonComponents.Shared;

namespace CommonComponents.GenericHost.Strategies
{
    public class ConfigurationStrategyBase : StrategyBase
    {
        #region Methods

        /// <summary>
        /// Virtual, so a derived strategy can supply a different configuration source.
        /// </summary>
        protected virtual IConfigurationSourceService GetConfigurationSourceService(IStrategyContext context)
        {
            IServiceCollection services = GetServiceCollection(context);
            IConfigurationSourceService configurationSource = services.Resolve<IConfigurationSourceService>();

            if (configurationSource == null)
            {
                throw new ArgumentException("IConfigurationSourceService");
            }

            return configurationSource;
        }

        #endregion
    }
}

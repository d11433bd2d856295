using System;
using CommonComponents.Communication.Transport.Remoting.Client;
using CommonComponents.Communication.Transport.Remoting.Configuration;
using CommonComponents.Communication.Utility;
using CommonComponents.GenericHost.Configuration;
using CommonComponents.GenericHost.Strategies;
using CommonComponents.Shared;

namespace CommonComponents.Communication.Transport.Remoting.Strategies
{
    /// <summary>
    /// Reads the remoting client channel configuration settings and creates the <see cref="ClientConfiguration"/> object
    /// from configuration settings.
    /// </summary>
    public sealed class ConfigureClientChannelStrategy : ConfigurationStrategyBase
    {
        /// <summary>
        /// Inserts into policy list for the creation of the client configuration informations.
        /// </summary>
        /// <param name="context">An<see cref="IStrategyContext"/> object describing the current request.</param>
        [PreHandler]
        public void PreHander(IStrategyContext context)
        {
            // The channel info policy must be set before this strategy runs; the guard fails
            // otherwise.
            TransportChannelInfo channelInfo = context.Policies.Acquire<ILifetimePolicy>()
                .Get(typeof(TransportChannelInfo))
                .GetValue<TransportChannelInfo>();
            ContextGuard.PolicyNotNull(typeof(TransportChannelInfo), channelInfo);

            IConfigurationSourceService configSource = this.GetConfigurationSourceService(context);
            // Only the first remoting transport section found is consulted.
            RemotingTransportSection section = configSource.GetFirstSection<RemotingTransportSection>();

            foreach (ClientChannelElement element in section.ClientChannels)
            {
                // Names match case-sensitively, and the first matching client channel wins.
                if (string.Equals(element.Name, channelInfo.Name, StringComparison.Ordinal))
                {
                    // If no channel matches, Existing is left unchanged.
                    context.Existing = new ClientConfiguration(element);
                    break;
                }
            }
        }
    }
}

using System;

using CommonComponents.Communication.Transport.Remoting.Configuration;
using CommonComponents.GenericHost.Configuration;
using CommonComponents.Shared;

namespace CommonComponents.Communication.Transport.Remoting.Client
{
    /// <summary>
    /// Ïðîâàéäåð êàíàëîâ DotNet Remoting.
    /// </summary>
    internal sealed class TransportChannelProvider : ITransportChannelProvider
    {
        #region Privste Instance Fields

        // Ïðîâàéäåð ñåêöèé êîíôèãóðàöèîííîãî ôàéëà.
        private IConfigurationSourceService configService;
        // Ñëóæáà ñîáûòèé
        private IStrategyEventService strategyEventService;

        #endregion
        /// <summary>
        /// Èíèöèàëèçèðóåò íîâûé ýêçåìïëÿð êëàññà <see cref="TransportChannelProvider"/>.
        /// </summary>
        /// <param name="configService">Ïðîâàéäåð ñåêöèé êîíôèãóðàöèîííîãî ôàéëà.</param>
        public TransportChannelProvider(IConfigurationSourceService configService, IStrategyEventService strategyEventService)
        {
            // Both dependencies are required.
            if (ReferenceEquals(configService, null))
                throw new ArgumentNullException("configService");
            if (ReferenceEquals(strategyEventService, null))
                throw new ArgumentNullException("strategyEventService");

            this.strategyEventService = strategyEventService;
            this.configService = configService;
        }

        #region ITransportChannelProvider Members

        /// <summary>
        /// Ñîçäàåò ýêçåìïëÿð êàíàëà âçàèìîäåéñòâèÿ.
        /// </summary>
        /// <param name="channelInfo">Åäèíèöà èïîðìàöèè î êàíàëå âçàèìîäåéñòâèÿ.</param>
        public ITransportChannel GetChannel(TransportChannelInfo channelInfo)
        {
            if (ReferenceEquals(channelInfo, null))
                throw new ArgumentNullException("channelInfo");
            
            // A new channel object is created on every call; none are cached.
            return new TransportChannel(channelInfo, strategyEventService);
        }

        /// <summary>
        /// Çàãðóæàåò â åäèíèöó èíôîðìàöèè î êàíàëå èíôîðìàöèþ êîíôèãóðàöèîííîãî ôàéëà.
        /// </summary>
        /// <param name="channelInfo">Åäèíèöà èíôîðìàöèè î êàíàëå âçàèìîäåéñòâèÿ.</param>
        public void LoadClientConfiguration(TransportChannelInfo channelInfo)
        {
            if (ReferenceEquals(channelInfo, null))
                throw new ArgumentNullException("channelInfo");

            // Only the first RemotingTransportSection is read; any later sections are ignored.
            RemotingTransportSection transportSection = configService.GetFirstSection<RemotingTransportSection>();
            foreach (ClientChannelElement element in transportSection.ClientChannels)
            {
                // The name match is ordinal, so it is case-sensitive. With several elements of the
                // same name, the first one wins.
                if (string.Equals(element.Name, channelInfo.Name, StringComparison.Ordinal))
                {
                    // If nothing matches, ClientConfiguration is left unchanged rather than
                    // cleared.
                    channelInfo.ClientConfiguration = new ClientConfiguration(element);
                    break;
                }
            }
        }
        #endregion
    }
}

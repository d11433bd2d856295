/*
 * Provider for the wcf channel type. It hands out a TransportChannel for each channel info, all
 * sharing the provider's strategy event service, and attaches the matching client endpoint
 * configuration to a channel info.
 */
namespace CommonComponents.Communication.Transport.WcfClient
{
	#region using

	using System;
	using System.Configuration;
	using System.ServiceModel.Configuration;
	using CommonComponents.Shared;

	#endregion

	internal sealed class TransportChannelProvider : ITransportChannelProvider
	{
		// for provider model using
		public TransportChannelProvider(IStrategyEventService strategyEventService)
		{
			if (ReferenceEquals(strategyEventService, null))
			{
				throw new ArgumentNullException("strategyEventService");
			}

			this.strategyEventService = strategyEventService;
		}

		public ITransportChannel GetChannel(TransportChannelInfo channelInfo)
		{
			if (ReferenceEquals(channelInfo, null))
			{
				throw new ArgumentNullException("channelInfo");
			}

			// A new TransportChannel on every call, so each one builds and caches its own channel
			// factory.
			return new TransportChannel(channelInfo, this.strategyEventService);
		}

		// The endpoint of the channel is the client endpoint of the same name (see ConfigureChannelFactoryStrategy).
		public void LoadClientConfiguration(TransportChannelInfo channelInfo)
		{
			if (ReferenceEquals(channelInfo, null))
			{
				throw new ArgumentNullException("channelInfo");
			}

			ClientSection clientSection = (ClientSection)ConfigurationManager.GetSection("system.serviceModel/client");
			// Endpoint names are compared ordinally and case-sensitively; the first match wins,
			// and with no match ClientConfiguration is left as it was.
			foreach (ChannelEndpointElement element in clientSection.Endpoints)
			{
				if (string.Equals(element.Name, channelInfo.Name, StringComparison.Ordinal))
				{
					channelInfo.ClientConfiguration = new TransportChannelClientConfiguration(element);
					break;
				}
			}
		}

		private IStrategyEventService strategyEventService;
	}
}

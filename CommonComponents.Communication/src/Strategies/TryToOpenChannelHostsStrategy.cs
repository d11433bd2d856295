/*
 * Opens every configured server channel when the application host activates and closes them when
 * it deactivates. Each handler returns without action when no server context is available.
 * Otherwise it looks up the channel host provider matching each channel's type and passes it the
 * channel info.
 */
namespace CommonComponents.Communication.Strategies
{
	using CommonComponents.GenericHost;
	using CommonComponents.GenericHost.Strategies;
	using CommonComponents.Shared;
	using CommonComponents.Communication.Transport;

	public class TryToOpenChannelHostsStrategy : ConfigurationStrategyBase
	{
		[PreHandler("ApplicationHost.Activate")]
		public void Activate(IStrategyContext context)
		{
			IServiceCollection serviceCollection = GetServiceCollection(context);
			ServerContext serverContext;
			
			if (!serviceCollection.Resolve<IServerContextService>().TryGetContext(out serverContext))
			{
				return;
			}

			// The provider is chosen per channel by ChannelType, so channels of different types
			// are handled by different hosts.
			IProviderCollection<ITransportChannelHostProvider> channelHosts = serviceCollection.Resolve<IProviderService>().GetCollection<ITransportChannelHostProvider>(false);

			foreach (TransportChannelInfo channelInfo in serverContext.Channels)
			{
				channelHosts.Get(channelInfo.ChannelType).Open(channelInfo);
			}
		}

		[PreHandler("ApplicationHost.Deactivate")]
		public void Deactivate(IStrategyContext context)
		{
			IServiceCollection serviceCollection = GetServiceCollection(context);
			ServerContext serverContext;

			if (!serviceCollection.Resolve<IServerContextService>().TryGetContext(out serverContext))
			{
				return;
			}

			IProviderCollection<ITransportChannelHostProvider> channelHosts = serviceCollection.Resolve<IProviderService>().GetCollection<ITransportChannelHostProvider>(false);

			// Closes the channels in the same order they were opened.
			foreach (TransportChannelInfo channelInfo in serverContext.Channels)
			{
				channelHosts.Get(channelInfo.ChannelType).Close(channelInfo);
			}
		}
	}	// class TryToOpenChannelHostsStrategy
}	// namespace CommonComponents.Communication.Strategies

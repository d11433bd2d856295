namespace CommonComponents.Communication.Transport.WcfClient
{
	#region using

	using System;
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

			return new TransportChannel(channelInfo, this.strategyEventService);
		}

		private IStrategyEventService strategyEventService;
	}
}

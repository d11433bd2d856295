/*
 * Builds the WCF channel factory for a transport channel. Its pre-handler reads the
 * TransportChannelInfo that TransportChannel registers under that type's key, then stores in
 * context.Existing a ChannelFactory for IWcfTransportService bound to the client endpoint
 * configuration named by channelInfo.Name.
 */
namespace CommonComponents.Communication.Transport.WcfClient.Strategies
{
	#region using

	using System;
	using System.ServiceModel;
	using CommonComponents.Communication.Transport.WcfServer;
	using CommonComponents.Shared;

	#endregion

	public sealed class ConfigureChannelFactoryStrategy
	{
		[PreHandler]
		public void PreHandler(IStrategyContext context)
		{
			// get a service name
			var lifetime = (IReadablePolicyList<ILifetimePolicy>)context.Policies.Acquire<ILifetimePolicy>();
			var channelInfo = lifetime.Get(typeof(TransportChannelInfo)).GetValue<TransportChannelInfo>();

			// A null policy value stops here with InvalidOperationException instead of producing a
			// factory.
			if (ReferenceEquals(channelInfo, null))
			{
				throw new InvalidOperationException(string.Format(System.Globalization.CultureInfo.CurrentCulture, "Политика для \"{0}\" содержит значение null.", typeof(TransportChannelInfo)));
			}

			// create a ChannelFactory
			context.Existing = new ChannelFactory<IWcfTransportService>(channelInfo.Name);
		}
	}
}

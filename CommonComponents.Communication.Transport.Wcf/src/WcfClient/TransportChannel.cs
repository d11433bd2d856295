/*
 * Sends transport messages to a WCF service through IWcfTransportService. On the first send, the
 * channel factory is built by raising the ConfigureChannelFactory strategy event with the channel
 * info in a policy container. It is then cached and shared by all later sends. Each SubmitMessage
 * opens a fresh channel from it and wraps the request in WcfTransportMessage. The channel is
 * closed on success and aborted on timeout, fault or communication errors, which are rethrown as
 * TransportException.
 */
namespace CommonComponents.Communication.Transport.WcfClient
{
	#region using

	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using System.ServiceModel;
	using CommonComponents.Communication.Transport.WcfClient.Properties;
	using CommonComponents.Communication.Transport.WcfClient.Strategies;
	using CommonComponents.Communication.Transport.WcfServer;
	using CommonComponents.Shared;

	#endregion

	// This class represents the client channel, it contains an inner ChannelFactory, and maintains the per-channel configuration data for the proxy.
	internal sealed class TransportChannel : ITransportChannel
	{
		public TransportChannel(TransportChannelInfo channelInfo, IStrategyEventService strategyEventService)
		{
			if (ReferenceEquals(channelInfo, null))
			{
				throw new ArgumentNullException("channelInfo");
			}

			if (ReferenceEquals(strategyEventService, null))
			{
				throw new ArgumentNullException("strategyEventService");
			}

			this.channelInfo = channelInfo;
			this.strategyEventService = strategyEventService;
		}

		public TransportMessage SubmitMessage(TransportMessage request)
		{
			if (ReferenceEquals(request, null))
			{
				throw new ArgumentNullException("request");
			}

			var channel = GetChannelFactory().CreateChannel();
			using (var protocol = (IClientChannel)channel)
			{
				WcfTransportMessage result = null;
				try
				{
					result = channel.SubmitMessage(new WcfTransportMessage(request));

					protocol.Close();
				}
				catch (TimeoutException timeoutException)
				{
					// Abort tears the channel down at once, without the graceful shutdown that
					// Close attempts.
					protocol.Abort();
					this.ThrowTransportCommunicationException(timeoutException);
				}
				catch (FaultException exception)
				{
					protocol.Abort();
					this.ThrowTransportCommunicationException(exception);
				}
				catch (CommunicationException exception)
				{
					protocol.Abort();
					this.ThrowTransportCommunicationException(exception);
				}

				// Reached only on success: every catch path ends in
				// ThrowTransportCommunicationException, which always throws, so result has been
				// set here.
				return result.TransportMessage;
			}
		}

		private ChannelFactory<IWcfTransportService> GetChannelFactory()
		{
			// Fast path without the lock: once a factory is stored, later calls return it
			// directly.
			var localFactory = this.factory;
			if (!ReferenceEquals(localFactory, null))
			{
				return localFactory;
			}

			lock (this.lockObject)
			{
				// Re-read under the lock so that two threads that both missed the fast path build
				// the factory only once.
				localFactory = this.factory;
				if (ReferenceEquals(localFactory, null))
				{
					var container = this.strategyEventService.CreatePolicyContainer();
					// The policy is keyed by the TransportChannelInfo type, the same key
					// ConfigureChannelFactoryStrategy reads the channel info from.
					container.Acquire<ILifetimePolicy>().Add(typeof(TransportChannelInfo), new SingletonLifetimePolicy(this.channelInfo));

					this.factory = this.strategyEventService.ApplyStrategyEvent(StrategyEvents.ConfigureChannelFactory, container, null) as ChannelFactory<IWcfTransportService>;
					// A result that is not a ChannelFactory<IWcfTransportService> leaves the field
					// null, so this throws and the next call tries again.
					if (ReferenceEquals(this.factory, null))
					{
						throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, Resources.EM_ChannelFactory_NotCreated, StrategyEvents.ConfigureChannelFactory, this.channelInfo.ChannelType, this.channelInfo.Name));
					}
				}
			}

			return this.factory;
		}

		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "ex", Justification = "It's clear, since it used in the C# too.")]
		private void ThrowTransportCommunicationException(Exception ex)
		{
			throw new TransportException(string.Format(CultureInfo.CurrentCulture, Resources.EM_TransportChannel_SubmitError, this.channelInfo.ChannelType, this.channelInfo.Name), ex);
		}

		private TransportChannelInfo channelInfo;
		private IStrategyEventService strategyEventService;

		private ChannelFactory<IWcfTransportService> factory;
		private object lockObject = new object();
	}
}

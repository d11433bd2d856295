/*
 * Sends transport messages to a remote service over .NET Remoting. The first submit builds the
 * service URI by raising the Transport.Remoting.ConfigureClientChannel strategy event with the
 * channel info, then caches it for later submits. Socket and remoting failures during a call are
 * rethrown as TransportException naming the channel.
 */
namespace CommonComponents.Communication.Transport.Remoting.Client
{
	using System;
	using System.Globalization;
	using System.Net.Sockets;
	using System.Runtime.Remoting;
	using CommonComponents.Communication.Transport.Remoting.Server;
	using CommonComponents.Shared;

	internal sealed class TransportChannel : ITransportChannel
	{
		private TransportChannelInfo channelInfo;
		private IStrategyEventService strategyEventService;
		private ClientConfiguration clientConfiguration;
		private string channelUri;
		private Object lockObject = new Object();

		/// <summary>
		/// Initializes a new instance of the <see cref="TransportChannel"/> class.
		/// </summary>
		/// <param name="channelInfo">The channel info.</param>
		/// <param name="strategyEventService">The strategy event service.</param>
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

			string clientUri = this.GetClientUri();
			TransportMessage response = null;
			
			try
			{
				// Activator.GetObject only creates a proxy for the URI. Connection errors surface
				// on the SubmitMessage call below, where the catch blocks handle them.
				IRemotingTransportService transportService = (IRemotingTransportService)Activator.GetObject(typeof(IRemotingTransportService), clientUri);

				response = transportService.SubmitMessage(request);
			}
			catch (SocketException sockex)
			{
				// ThrowTransportException always throws, so the return below is reached only after
				// a successful call.
				this.ThrowTransportException(sockex);
			}
			catch (RemotingException remex)
			{
				this.ThrowTransportException(remex);
			}

			return response;
		}

		private string GetClientUri()
		{
			if (string.IsNullOrEmpty(this.channelUri))
			{
				lock (this.lockObject)
				{
					// Checked again inside the lock, so only one thread runs the configuration
					// event when several submit at once.
					if (string.IsNullOrEmpty(this.channelUri))
					{
						IPolicyContainer policies = this.strategyEventService.CreatePolicyContainer();
						policies.Acquire<ILifetimePolicy>()
							.Add(typeof(TransportChannelInfo), new SingletonLifetimePolicy(this.channelInfo));
						this.clientConfiguration = this.strategyEventService.ApplyStrategyEvent("Transport.Remoting.ConfigureClientChannel", policies, null)
							as ClientConfiguration;

						// A missing or wrongly typed event result becomes null through the as
						// cast, which means no client configuration exists for this channel.
						if (ReferenceEquals(clientConfiguration, null))
						{
							throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, Properties.Resources.EM_ClientChannel_ConfigNotFound, this.channelInfo.ChannelType, this.channelInfo.Name));
						}

						// Keeps the scheme, host and port of the configured endpoint address and
						// replaces its path. For example, an endpoint on host h and port 9000
						// becomes a URI on h:9000 whose path is ServiceUri.
						UriBuilder builder = new UriBuilder(this.clientConfiguration.EndpointElement.Address);
						builder.Path = TransportChannelHostProvider.ServiceUri;
						this.channelUri = builder.Uri.ToString();
					}
				}
			}

			return this.channelUri;
		}
		
		private void ThrowTransportException(Exception ex)
		{
			throw new TransportException(string.Format(CultureInfo.CurrentCulture, Properties.Resources.EM_TransportChannel_SubmitError, this.channelInfo.ChannelType, this.channelInfo.Name), ex);
		}
	}
}

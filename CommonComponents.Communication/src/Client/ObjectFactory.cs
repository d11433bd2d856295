namespace CommonComponents.Communication.Client
{
	using System;
	using System.Collections.Generic;
	using CommonComponents.Shared;

	/// <summary>
	/// Hands out transparent proxies for service contracts, caching one proxy per contract type and
	/// channel name pair for the life of the factory.
	/// </summary>
	internal sealed class ObjectFactory : IObjectFactory
	{
		private Guid id;
		private IDataContext sharedDataContext;
		private ClientContext context;
		private ITransportChannelResolver channelResolver;
		private IStrategyEventService strategyEventService;
		private IProviderService providerService;
		/// <summary>
		/// Replaced wholesale on each insert, never mutated in place, so lock-free readers always
		/// see a complete dictionary.
		/// </summary>
		private Dictionary<FactoryKey, ServiceCommunicationProxy> proxies = new Dictionary<FactoryKey, ServiceCommunicationProxy>();
		private object lockObject = new object();

		/// <summary>
		/// Initializes a new instance of the <see cref="ObjectFactory"/> class.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="sharedDataContext">The shared data.</param>
		/// <param name="channelResolver">The channel resolver.</param>
		/// <param name="providerService">The provider service.</param>
		/// <param name="strategyEventService">The strategy event service.</param>
		public ObjectFactory(ClientContext context, IDataContext sharedDataContext, ITransportChannelResolver channelResolver, IProviderService providerService, IStrategyEventService strategyEventService)
		{
			if (ReferenceEquals(sharedDataContext, null))
			{
				throw new ArgumentNullException("sharedDataContext");
			}

			if (ReferenceEquals(context, null))
			{
				throw new ArgumentNullException("context");
			}

			if (ReferenceEquals(channelResolver, null))
			{
				throw new ArgumentNullException("channelResolver");
			}

			if (ReferenceEquals(providerService, null))
			{
				throw new ArgumentNullException("providerService");
			}

			if (ReferenceEquals(strategyEventService, null))
			{
				throw new ArgumentNullException("strategyEventService");
			}

			this.id = Guid.NewGuid(); // Generate a new GUID for this object factory instance.
			this.sharedDataContext = sharedDataContext;
			this.context = context;
			this.channelResolver = channelResolver;

			// Take a local reference to each service.
			this.providerService = providerService;
			this.strategyEventService = strategyEventService;
		}

		/// <summary>
		/// Gets an id to uniquely identify this object factory.
		/// </summary>
		/// <value>The id.</value>
		public Guid Id
		{
			get { return this.id; }
		}

		public IDataContext SharedDataContext
		{
			get { return this.sharedDataContext; }
		}

		public ClientContext Context
		{
			get { return this.context; }
		}

		public Object Create(Type contractType)
		{
			if (ReferenceEquals(contractType, null))
			{
				throw new ArgumentNullException("contractType");
			}

			string channelName = this.channelResolver.Resolve(contractType, this.context);
			
			return this.Create(contractType, channelName);
		}

		public Object Create(Type contractType, string channelName)
		{
			if (ReferenceEquals(contractType, null))
			{
				throw new ArgumentNullException("contractType");
			}

			if (string.IsNullOrEmpty(channelName))
			{
				throw new ArgumentNullException("channelName");
			}

			// Two requests for the same contract on different channels get separate proxies;
			// channel names compare ordinally, so case matters.
			FactoryKey key = new FactoryKey(contractType, channelName);
			ServiceCommunicationProxy proxy;

			// The read takes no lock because the dictionary it reads is never modified after
			// publication.
			if (!this.proxies.TryGetValue(key, out proxy))
			{
				// Two threads missing at once may both build a proxy; the later write wins and the
				// earlier proxy is still returned to its caller.
				proxy = new ServiceCommunicationProxy(contractType, this.context, this.SharedDataContext, this.Id, channelName, this.providerService, this.strategyEventService);

				lock (this.lockObject)
				{
					// Copy, add, then publish, so a concurrent TryGetValue never sees a dictionary
					// mid-insert. Each insert costs a full copy, which suits a cache that fills
					// once and is then mostly read.
					Dictionary<FactoryKey, ServiceCommunicationProxy> tmp = this.CloneProxies();
					tmp[key] = proxy;
					this.SwapProxies(tmp);
				}
			}

			return proxy.GetTransparentProxy();
		}

		#region IObjectFactory<TContractType> Members
		/// <summary>
		/// Creates a new instance of the specified client contract.
		/// </summary>
		/// <typeparam name="TContractType">The contract type.</typeparam>
		/// <param name="channelName">The name of the channel over which the service will be called.</param>
		/// <returns>An instance of the specified contract type.</returns>
		/// <remarks>
		/// This method enables you to specify the channel over which calls to the service
		/// will be made.
		/// </remarks>
		public TContractType Create<TContractType>(string channelName)
			where TContractType : class
		{
			return (TContractType)this.Create(typeof(TContractType), channelName);
		}

		/// <summary>
		/// Creates a new instance of the specified client contract.
		/// </summary>
		/// <typeparam name="TContractType">The contract type.</typeparam>
		/// <returns>An instance of the specified contract type.</returns>
		public TContractType Create<TContractType>()
			where TContractType : class
		{
			return (TContractType)this.Create(typeof(TContractType));
		}
		#endregion

		private Dictionary<FactoryKey, ServiceCommunicationProxy> CloneProxies()
		{
			return new Dictionary<FactoryKey, ServiceCommunicationProxy>(this.proxies);
		}

		private void SwapProxies(Dictionary<FactoryKey, ServiceCommunicationProxy> newProxies)
		{
			this.proxies = newProxies;
			// Makes the new dictionary reference visible to other threads before later writes.
			System.Threading.Thread.MemoryBarrier();
		}

		/// <summary>
		/// Equality and hash must agree: both use the contract type and the channel name, and a
		/// null member hashes as zero.
		/// </summary>
		internal class FactoryKey
		{
			public FactoryKey(Type contractType, string channeName)
			{
				this.ContractType = contractType;
				this.ChannelName = channeName;
			}

			public Type ContractType
			{
				get;
				private set;
			}

			public string ChannelName
			{
				get;
				private set;
			}

			public override bool Equals(object obj)
			{
				FactoryKey other = obj as FactoryKey;
				return !ReferenceEquals(other, null)
					&& this.ContractType == other.ContractType
					&& string.Equals(this.ChannelName, other.ChannelName, StringComparison.Ordinal);
			}

			public override int GetHashCode()
			{
				int typeHash = ReferenceEquals(this.ContractType, null) ? 0 : this.ContractType.GetHashCode();
				int channelHash = ReferenceEquals(this.ChannelName, null) ? 0 : this.ChannelName.GetHashCode();
				return typeHash ^ channelHash;
			}
		}

	}
}

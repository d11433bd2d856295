/*
 * Registers the WCF transport with the application host by adding TransportChannelProvider to the
 * provider collection under the channel type wcf.
 */
namespace CommonComponents.Communication.Transport.WcfServer
{
	#region using

	using CommonComponents.Communication.Transport.WcfClient;
	using CommonComponents.GenericHost;
	using CommonComponents.Shared;

	#endregion

	/// <summary>
	/// The ApplicationHost module.
	/// </summary>
	public sealed class HostModule : IServerModule
	{
		void IServerModule.AddServices(IApplicationHost host)
		{
			var localProviderService = host.Services.Resolve<IProviderService>();
			var transportChannelProviderCollection = localProviderService.GetCollection<ITransportChannelProvider>(true);

			transportChannelProviderCollection.AddNew(WcfChannelType, typeof(TransportChannelProvider));
		}

		/// <summary>
		/// Nothing to load; all work happens in AddServices.
		/// </summary>
		void IServerModule.Load(IApplicationHost host)
		{
		}

		/// <summary>
		/// Key under which TransportChannelProvider is registered.
		/// </summary>
		public static readonly string WcfChannelType = "wcf";
	}
}

// Stand-in for the WCF channel host provider (channel type "wcf"): a server channel is a ServiceHost of
// WcfTransportService with the endpoint of the channel's name from the system.serviceModel configuration.
namespace CommonComponents.Communication.Transport.WcfServer
{
	#region using

	using System;
	using System.Collections.Generic;
	using System.Configuration;
	using System.Linq;
	using System.ServiceModel;
	using System.ServiceModel.Configuration;

	#endregion

	public sealed class TransportChannelHostProvider : ITransportChannelHostProvider
	{
		public void Open(TransportChannelInfo channelInfo)
		{
			// The endpoint is found by its configured name; Mono's ServiceHost does not keep that name, so its
			// endpoint is found by the address.
			var services = (ServicesSection)ConfigurationManager.GetSection("system.serviceModel/services");
			var element = services.Services.Cast<ServiceElement>().SelectMany(s => s.Endpoints.Cast<ServiceEndpointElement>()).FirstOrDefault(e => e.Name == channelInfo.Name);
			if (element == null)
			{
				throw new InvalidOperationException(string.Format("Для канала \"{0}\" не найдена конечная точка службы {1}.", channelInfo.Name, typeof(WcfTransportService)));
			}

			var host = new ServiceHost(typeof(WcfTransportService));
			foreach (var endpoint in host.Description.Endpoints.Where(e => e.Address.Uri != element.Address).ToList())
			{
				host.Description.Endpoints.Remove(endpoint);
			}

			host.Open();
			lock (this.hosts)
			{
				this.hosts.Add(channelInfo, host);
			}
		}

		public void Close(TransportChannelInfo channelInfo)
		{
			ServiceHost host;
			lock (this.hosts)
			{
				host = this.hosts[channelInfo];
				this.hosts.Remove(channelInfo);
			}

			host.Close();
		}

		private readonly Dictionary<TransportChannelInfo, ServiceHost> hosts = new Dictionary<TransportChannelInfo, ServiceHost>();
	}
}

// Stand-in for the WCF channel host provider (channel type "wcf"): a server channel is a ServiceHost of
// WcfTransportService with the endpoint of the same name from the service's system.serviceModel configuration.
namespace CommonComponents.Communication.Transport.WcfServer
{
	#region using

	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.ServiceModel;

	#endregion

	public sealed class TransportChannelHostProvider : ITransportChannelHostProvider
	{
		public void Open(TransportChannelInfo channelInfo)
		{
			var host = new ServiceHost(typeof(WcfTransportService));
			foreach (var endpoint in host.Description.Endpoints.Where(e => e.Name != channelInfo.Name).ToList())
			{
				host.Description.Endpoints.Remove(endpoint);
			}

			if (host.Description.Endpoints.Count == 0)
			{
				throw new InvalidOperationException(string.Format("Для канала \"{0}\" не найдена конечная точка службы {1}.", channelInfo.Name, typeof(WcfTransportService)));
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

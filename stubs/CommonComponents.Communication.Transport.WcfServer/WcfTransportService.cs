// Stand-in for the server side of the WCF transport (CommonComponents.Communication.Transport.Wcf has only its contract): the service that takes each
// WcfTransportMessage and hands the transport message to the host's ITransportSink, as the remoting transport
// service of CommonComponents.Communication does.
namespace CommonComponents.Communication.Transport.WcfServer
{
	#region using

	using System.ServiceModel;
	using CommonComponents.GenericHost;

	#endregion

	[ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
	public sealed class WcfTransportService : IWcfTransportService
	{
		public WcfTransportMessage SubmitMessage(WcfTransportMessage request)
		{
			return new WcfTransportMessage(Host.Services.Resolve<ITransportSink>().ProcessMessage(request.TransportMessage));
		}
	}
}

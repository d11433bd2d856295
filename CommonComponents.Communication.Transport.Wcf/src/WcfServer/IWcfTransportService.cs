/*
 * WCF service contract through which a single request message is sent and its reply returned.
 */
namespace CommonComponents.Communication.Transport.WcfServer
{
	#region using

	using System.ServiceModel;

	#endregion

	[ServiceContract(Namespace = "CommonComponents.Communication.Transport.Wcf")]
	public interface IWcfTransportService
	{
		[OperationContract]
		WcfTransportMessage SubmitMessage(WcfTransportMessage request);
	}
}

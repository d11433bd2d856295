/*
 * Remoting contract: submit one transport message, get a transport message back.
 */
namespace CommonComponents.Communication.Transport.Remoting.Server
{
    internal interface IRemotingTransportService
    {
        TransportMessage SubmitMessage(TransportMessage request);
    }
}

using System;
using System.Runtime.Remoting.Lifetime;
using CommonComponents.GenericHost;

namespace CommonComponents.Communication.Transport.Remoting.Server
{
    /// <summary>
    /// A MarshalByRefObject-derived class that exposes the remoting transport service.
    /// </summary>
    internal sealed class RemotingTransportService : MarshalByRefObject, IRemotingTransportService
    {
        /// <summary>
        /// Resolved once per instance at construction, so the sink registered at that moment serves
        /// every call on this object.
        /// </summary>
        private ITransportSink transportSink;

        /// <summary>
        /// Initializes a new instance of the <see cref="RemotingTransportService"/> class.
        /// </summary>
        public RemotingTransportService()
        {
            // Host.Services must already hold an ITransportSink before remoting creates this
            // object, or construction fails.
            this.transportSink = Host.Services.Resolve<ITransportSink>();
        }

        /// <summary>
        /// Submits a remote request over a remoting transport.
        /// </summary>
        /// <param name="request">The <see cref="TransportMessage"/> to process.</param>
        /// <returns>A <see cref="TransportMessage"/> that contains returned message.</returns>
        TransportMessage IRemotingTransportService.SubmitMessage(TransportMessage request)
        {
            return this.transportSink.ProcessMessage(request);
        }

        /// <summary>
        /// Determines whether the object has been disconnected or does not have a current lease
        /// and, if so, ensures that it will be disposed.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            // The lease is changed only while in the Initial state; the runtime ignores lease time
            // changes after activation.
            ILease lease = (ILease)base.InitializeLifetimeService();
            if (lease.CurrentState == LeaseState.Initial)
            {
                // A zero initial lease time gives the object an infinite lifetime, so a published
                // service instance is not collected by the lease manager.
                lease.InitialLeaseTime = TimeSpan.Zero;
            }
            return lease;
        }
    }
}
